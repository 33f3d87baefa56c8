/*
 * Drives an event close-up panel. On Start it can send openOverMethod to the panel named
 * CallObjName found through PanelManager. It sets each child's visibility from its saved operation
 * state and wires the "return" button to close through gameSceneManager.lastPanel.
 */
using UnityEngine;
using UnityEngine.UI;

public class guiziContl_Event : MonoBehaviour
{
    public string CallObjName;
    public string openOverMethod;
    GameObject CallObj;
    Transform returnBtn;
    Transform root;
    float startTime;
    bool isInit;
    public int levelInGame;
    public bool OnEnableReInit;
    void Start()
    {
        returnBtn = transform.Find("return");
        root = transform;
        NewEventInterface.AddOnEvent(returnBtn, Click);
        // An empty openOverMethod skips the panel lookup altogether.
        if (openOverMethod != "")
        {
            var panel = PanelManager.GetInstance().GetPanel(CallObjName);
            CallObj = panel != null ? panel.gameObject : null;
            if (CallObj == null)
            {
                print("没有找到需要调用的物体");
            }
            else
            {
                // SendMessage invokes the named method on the found panel's GameObject.
                CallObj.SendMessage(openOverMethod);
            }
        }
        isInit = true;
        if (levelInGame == 0)
        {
            levelInGame = GameManager.cur_level;
        }
        initChildRoot();
    }

    private void OnEnable()
    {
        // OnEnable runs before Start on the first activation; isInit is set only in Start, so this
        // skips that first call and avoids a double setup.
        if (!isInit) { return; }
        if (OnEnableReInit)
        {
            initChildRoot();
        }
    }

    void initChildRoot()
    {
        for (int i = 0; i < root.childCount; i++)
        {
            baseGuizi baseg = root.GetChild(i).GetComponent<baseGuizi>();
            if (baseg != null && baseg.saveOpenInfoKey != "")
            {
                if (levelInGame == 0)
                {
                    levelInGame = GameManager.cur_level;
                }
                // Unlike guiziContl, this passes 0 instead of the current scene, so states are
                // read under scene 0 with DefaultValue as fallback.
                if (SQLManager.GetInstance().GetOPState(baseg.saveOpenInfoKey, levelInGame, 0, baseg.DefaultValue))
                {
                    root.GetChild(i).gameObject.SetActive(true);
                }
                else
                {
                    root.GetChild(i).gameObject.SetActive(false);
                    if (baseg.isCanClose)
                    {
                        // Closable children are also scaled to zero while hidden.
                        root.GetChild(i).localScale = new Vector3(0, 0, 0);
                    }
                }
            }
        }
    }

    public void Click(Transform tr)
    {
        if (tr == returnBtn)
        {
            over();
        }
    }

    void over()
    {
        gameSceneManager.instance.lastPanel(false, false);
    }
}
