/*
 * Keeps a lazily created object whose children are inactive prefab instances tracked by name.
 * LoadPrefab instantiates a prefab under it and records the name. addToPool parks an object with a
 * recorded name back as an inactive child, and loadPool finds a child by name and reactivates it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class resoursesPool : MonoBehaviour
{
    private static resoursesPool instance;

    private ArrayList resourcesName = new ArrayList();//资源对象的名字列表
    public static resoursesPool GetInstance()
    {
        // The first call creates the holder; Start then marks it DontDestroyOnLoad so later scenes
        // reuse the same instance.
        if (instance == null)
        {
            GameObject go = new GameObject();
            go.name = "resoursesPool";
            instance = go.AddComponent(typeof(resoursesPool)) as resoursesPool;
        }
        return instance;
    }

    void Start()
    {
        DontDestroyOnLoad(this.gameObject);
    }

    IEnumerator LoadPrefab(string path)
    {
        var request = Resources.LoadAsync<GameObject>(path);
        yield return request;
        var go = (GameObject)request.asset;
        // Deactivating the loaded prefab before Instantiate makes the copy start inactive as well.
        go.gameObject.SetActive(false);
        var t = Instantiate(go);
        // Stripping "(Clone)" makes the stored name equal the child's name, which loadPool later
        // looks up with transform.Find.
        t.name = t.name.Replace("(Clone)", "");
        resourcesName.Add(t.name);
        t.transform.SetParent(transform,false);
    }

    //添加到资源池中
    public bool addToPool(GameObject go)
    {
        // Names never recorded by LoadPrefab return false and leave the object where it is.
        if (resourcesName.Contains(go.name))
        {
            go.SetActive(false);
            go.transform.SetParent(this.transform, false);
            return true;
        }
        return false;
    }

    public GameObject loadPool(string name)
    {
        if (resourcesName.Contains(name))
        {
            // If several children share the name, Find returns only the first of them.
            GameObject  go=this.transform.Find(name).gameObject;
            go.SetActive(true);
            return go;
        }
        return null;
    }


   

    void Update()
    {

    }
    

}
