/*
 * Keeps reusable GameObjects in one first-in, first-out list per PrefabType. initItemPool or
 * clearLotteryDataItemPool, which does the same, has to run first. It creates an empty list for
 * every enum value, and the add and get methods index the dictionary directly, which throws
 * KeyNotFoundException for a missing key. The getters remove and return the oldest entry, or
 * return null when the list is empty. The clear methods empty every list but keep the keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class LotteryItemPool : MonoBehaviour
{
    public enum PrefabType
    {
        D4_D3_D2 = 1,
        COLOK_JITU2 = 2,
        COLOK_BEBAS = 3,
        COLOK_BEBAS_2D = 4,
        COLOK_NAGA = 5,
        SHIO = 6,
        TENGAH_TEPI = 7,
        DASAR = 8,
        D5050 = 9,
        SILANG_HOMO = 10,
        KEMBANG_KEMPIS = 11,
        KOMBINASI = 12,
        Money = 13,
        Title = 14,
    }


    /// <summary>
    /// After initialisation there is one key for every PrefabType. The lists hold only references,
    /// so clearing them does not destroy any objects.
    /// </summary>
    public Dictionary<PrefabType, List<GameObject>> allPool = new Dictionary<PrefabType, List<GameObject>>();

    List<GameObject> tempList;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// 往池子里添加单个物体
    /// </summary>
    /// <param name="go"></param>
    /// <param name="type"></param>
    public void addGameObjeToPool(GameObject go, PrefabType type)
    {
        allPool[type].Add(go);
    }

    public void distoryGameObject() 
    {
    
    }

    public void distoryGameObjects()
    {

    }

    /// <summary>
    /// 从池子里取值
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public GameObject getGameObjeFromPool(PrefabType type) 
    {
        GameObject obj = null;
        // Takes entries from the front. After adding A and then B, the first call returns A, the
        // next returns B, and the one after that returns null.
        if (allPool[type].Count > 0)
        {
            obj = allPool[type][0];
            allPool[type].RemoveAt(0);
        }
        return obj;
    }
    /// <summary>
    /// 有多个子物体的预置体
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public GameObject getMoreItemGameObjeFromPool(PrefabType type) 
    {
        GameObject obj = null;
        if (allPool[type].Count > 0)
        {
            obj = allPool[type][0];
            allPool[type].RemoveAt(0);
        }
        return obj;
    }
    void Update()
    {

    }
    /// <summary>
    /// 清除池子
    /// </summary>
    public void clearPoll() 
    {
        // Only empties the lists. The keys remain, so later adds still work without
        // reinitialising.
        foreach (List<GameObject> list in allPool.Values)
        {
            list.Clear();
        }
    }

    /*
     * 往池子里添加单个物体
     * 参数go 需要添加进池子里的根物体
     * PrefabType type  对应池子的key
     */

    public void AddMoreChildGoToPool(GameObject go, PrefabType type)
    {
        allPool[type].Add(go);

    }
    public void initItemPool() 
    {
        // Clearing first lets this run again without a duplicate-key error from Add. Each of the
        // 14 types gets its own new list.
        allPool.Clear();
        foreach (PrefabType type in System.Enum.GetValues(typeof(PrefabType)))
        {
            tempList = new List<GameObject>();
            allPool.Add(type, tempList);
        }
    }
    /// <summary>
    /// 初始化连续切换动画池子
    /// </summary>
    public void clearLotteryDataItemPool() 
    {
        allPool.Clear();
        foreach (PrefabType type in System.Enum.GetValues(typeof(PrefabType)))
        {
            tempList = new List<GameObject>();
            allPool.Add(type, tempList);
        }
    }
    /// <summary>
    /// 清除池子内物体
    /// </summary>
    public void clearPollAllGo()
    {
        foreach (List<GameObject> list in allPool.Values)
        {
            list.Clear();
        }
    }
}
