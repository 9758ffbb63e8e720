using UnityEngine;

/// <summary>
/// One live instance of a manager script: the one already in the scene, or a new object named after the
/// type under "MonoSingletonRoot" (kept across scene loads).
/// </summary>
public class LMMonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T mInstance;

    public static T GetInstance()
    {
        if (GetInstanceWithoutCreate() == null)
        {
            GameObject root = GameObject.Find("MonoSingletonRoot");
            if (root == null)
            {
                root = new GameObject("MonoSingletonRoot");
                DontDestroyOnLoad(root);
            }
            GameObject go = new GameObject(typeof(T).Name);
            go.transform.SetParent(root.transform);
            mInstance = go.AddComponent<T>();
        }
        return mInstance;
    }

    public static T GetInstanceWithoutCreate()
    {
        if (mInstance == null)
        {
            mInstance = FindObjectOfType<T>();
        }
        return mInstance;
    }

    public static bool HasInstance()
    {
        return GetInstanceWithoutCreate() != null;
    }
}
