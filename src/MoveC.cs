/*
 * On enable, sends MoveScene(xPos) to the global object named sceneName, then calls onOpen if
 * allowed; it does nothing if that object is not found.
 */
using UnityEngine;

public class MoveC : baseGuizi
{
    public float xPos;
    public string sceneName;
    void OnEnable()
    {
        var scene = gameSceneManager.instance.FindGlobalOBJ(sceneName);
     if(scene!=null)
        {
            scene.SendMessage("MoveScene",xPos);
            if (GetCanOp())
            {
                onOpen();
            }
        }
    }

  
}
