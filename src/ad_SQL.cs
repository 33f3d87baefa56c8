/*
 * Creates, on first call, one GameObject named SQL holding a SQLiteTT component, and returns that
 * stored component on later calls.
 */
using SQLiter;
using UnityEngine;

public class ad_SQL : MonoBehaviour
{
    public static SQLiteTT instance;

    void Start()
    {
    }

    public static SQLiteTT GetInstance()
    {
        if (instance == null)
        {
            GameObject obj = new GameObject();
            obj.name = "SQL";
            instance = obj.AddComponent(typeof(SQLiteTT)) as SQLiteTT;
        }

        return instance;
    }
}
