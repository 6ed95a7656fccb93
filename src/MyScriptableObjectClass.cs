/*
 * Unity asset, created from the editor's asset menu, holding a name, a colour with a random-colour
 * flag, and spawn points.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Data", menuName = "Inventory/List", order = 1)]
public class MyScriptableObjectClass : ScriptableObject{

    public string objectName = "New MyScriptableObject";
    public bool colorIsRandom;
    public Color thisColor = Color.white;
    public Vector3[] spawnPoints;
}
