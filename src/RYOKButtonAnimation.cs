/*
 * On each enable, sets a base scale of 1, or 1.3 when IsSmall, and stops any earlier iTween. It
 * then loops a ping-pong scale from 0.2 above the base, for example 1.5 back to 1.3.
 */
using System.Collections;
using UnityEngine;

public class RYOKButtonAnimation : MonoBehaviour {

    [SerializeField]
    bool IsSmall;

    void OnEnable () {
		
        if (!IsSmall)
        {
            transform.localScale = Vector3.one;
        } else
        {
            transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
        }
        iTween.Stop(gameObject);
        Hashtable args = new Hashtable();
        args.Add("scale", transform.localScale + new Vector3(0.2f, 0.2f, 0.2f));
        args.Add("time", 1.3f);
        args.Add("delay", 0.3f);
        args.Add("looptype", iTween.LoopType.pingPong);
        args.Add("easetype", iTween.EaseType.easeOutBack);
        iTween.ScaleFrom(gameObject, args);
    }
}
