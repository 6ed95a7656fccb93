using UnityEngine.UI;
using UnityEngine;
using UnityEngine.EventSystems;
using TMPro;
using DG.Tweening;
/// <summary>
/// Game-over screen with no behaviour beyond its base class.
/// </summary>
public class RYGameOverScreen : Almevia.UserInterface.RYUserInterface {

    public RYGameOverScreen()
    {
        
    }
}
