using UnityEngine;

/// <summary>
/// When enabled, slides the scene named sceneName to xPos and, if allowed, fires the open callback.
/// </summary>
public class MoveC : baseGuizi
{
    public float xPos;
    public string sceneName;
    void OnEnable()
    {
        var mmmm = gameSceneManager.instance.FindGlobalOBJ(sceneName);
     if(mmmm!=null)
        {
            // The receiver needs a MoveScene(float) method; MoveSceneC supplies one.
            mmmm.SendMessage("MoveScene",xPos);
            if (GetCanOp())
            {
                onOpen();
            }
        }
    }

  
}
