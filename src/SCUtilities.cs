/*
 * Converts objects to and from JSON text through MiniJSON; a null string returns null without
 * reaching the parser.
 */
using UnityEngine;
using System;
using System.Runtime.Serialization.Formatters.Binary;

public class SCUtilities
{
    public static string Serialize(System.Object obj)
    {
        string json = string.Empty;

        json = MiniJSON.Json.Serialize(obj);

        return json;
    }

    public static System.Object Deserialize(string json)
    {
        System.Object obj = null;

        if (json == null) return obj;

        obj = MiniJSON.Json.Deserialize(json);

        return obj;
    }
}
