/*
 * On every enable, saves changeValue under a key built from the scene index and the current level,
 * so index 2 on level 5 gives "pos_scene2_5". It then applies the value through MoveMap.setPos if
 * the global object "scene2" exists, and calls onOpen.
 */
using UnityEngine;

public class changeScenePosition : baseGuizi
{
    public int ChangeSceneIndex;
    public float changeValue;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    void OnEnable()
    {
        base.OnEnable();
        PlayerPrefs.SetFloat("pos_scene" + ChangeSceneIndex + "_" + GameManager.cur_level, changeValue);
        GameObject  go= gameSceneManager.instance.FindGlobalOBJ("scene" + ChangeSceneIndex);
        if(go!=null)
        {
            go.GetComponent<MoveMap>().setPos(changeValue);
        }
        onOpen();
    }


    private void Awake()
    {
        base.Awake();
    }
}
