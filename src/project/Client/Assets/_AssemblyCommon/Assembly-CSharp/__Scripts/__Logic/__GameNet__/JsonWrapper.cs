/*
 * Wraps JSON text with a command type and parses it into a requested type using Unity's
 * JsonUtility.
 */
using UnityEngine;

public class JsonWrapper
{
    public CmdType destination;
    public string jsonData;

    public T Parse<T>()
    {
        return JsonUtility.FromJson<T>(jsonData);
    }
}
