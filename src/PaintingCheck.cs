using UnityEngine;
using DG.Tweening;


/// <summary>
/// Polls three saved item placements every half second while enabled and opens the mechanism once
/// each holds its expected pair of items. Each placement is read from SQLManager by its save key as
/// a comma list, and only its first two entries are compared in order. A passing check with
/// GetCanOp true calls onOpen and sets isOver, which stops Update from polling.
/// </summary>
public class PaintingCheck : baseGuizi
{
    string saveCanGetPutOpIndex1 = "nanren";
    string saveCanGetPutOpIndex2 = "nvren";
    string saveCanGetPutOpIndex3 = "mianju";
    bool nanrenOk;
    bool nvrenOk;
    bool mianjuOk;
    public bool isOver;

    private float time = 0.5f;

    private void OnEnable()
    {
        time = 0.5f;
        string str = SQLManager.GetInstance().GetPutItemState_canGet(saveCanGetPutOpIndex1, LevelInGame, sceneInGame, "");
        // Needs at least two comma-separated entries; anything after the second is not checked.
        string[] stt = str.Split(',');
        if (stt[0]== "g1_s4_wuya"&& stt[1] == "g1_s4_maBianCao")
        {
            nanrenOk = true;
        }
        else
            nanrenOk = false;
        print(nanrenOk);
        str = SQLManager.GetInstance().GetPutItemState_canGet(saveCanGetPutOpIndex2, LevelInGame, sceneInGame, "");
        stt = str.Split(',');
        if (stt[0] == "g1_s4_cross" && stt[1] == "g1_s4_tooth")
        {
            nvrenOk = true;
        }
            
        else
            nvrenOk = false;
        print(nvrenOk);
        str = SQLManager.GetInstance().GetPutItemState_canGet(saveCanGetPutOpIndex3, LevelInGame, sceneInGame, "");
        stt = str.Split(',');
        if (stt[0] == "g1_s4_cat" && stt[1] == "g1_s4_eye")
        {
            mianjuOk = true;
        }
        else
            mianjuOk = false;
        print(mianjuOk);
        if (nanrenOk && nvrenOk && mianjuOk)
        {
            print("全部放置成功");
            // If GetCanOp refuses, isOver stays false and the next poll tries again.
            if (GetCanOp())
            {
                onOpen();
                isOver = true;
            }
            
        }
        else
        {
            print("放置Fail");
        }
            

    }

    private void Update()
    {
        if (isOver)
        {
            return;
        }
        time -= Time.deltaTime;
        if (time <= 0)
        {
            OnEnable();
            time = 0.5f;
        }
    }
}
