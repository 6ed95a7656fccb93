/*
 * Log takes a message and discards it, since its body is empty.
 */
using UnityEngine;

public class DebugUtility : MonoBehaviour
{
    public static void Log(string str)
    {

        
    }
}
