using UnityEngine;
using DG.Tweening;


/// <summary>
/// Polls three saved placement slots and opens once each holds its expected pair of items.
/// </summary>
public class PaintingCheck : baseGuizi
{
    string saveCanGetPutOpIndex1 = "nanren";
    string saveCanGetPutOpIndex2 = "nvren";
    string saveCanGetPutOpIndex3 = "mianju";
    bool flag1;
    bool flag2;
    bool flag3;
    public bool isOver;

    private float time = 0.5f;

    private void OnEnable()
    {
        time = 0.5f;
        // Saved state is a comma list per slot; the first two entries must be the exact item names
        // checked below.
        string str = SQLManager.GetInstance().GetPutItemState_canGet(saveCanGetPutOpIndex1, LevelInGame, sceneInGame, "");
        string[] stt = str.Split(',');
        // A saved string with fewer than two entries makes stt[1] throw here.
        if (stt[0]== "g1_s4_wuya"&& stt[1] == "g1_s4_maBianCao")
        {
            flag1 = true;
        }
        else
            flag1 = false;
        print(flag1);
        str = SQLManager.GetInstance().GetPutItemState_canGet(saveCanGetPutOpIndex2, LevelInGame, sceneInGame, "");
        stt = str.Split(',');
        if (stt[0] == "g1_s4_cross" && stt[1] == "g1_s4_tooth")
        {
            flag2 = true;
        }
            
        else
            flag2 = false;
        print(flag2);
        str = SQLManager.GetInstance().GetPutItemState_canGet(saveCanGetPutOpIndex3, LevelInGame, sceneInGame, "");
        stt = str.Split(',');
        if (stt[0] == "g1_s4_cat" && stt[1] == "g1_s4_eye")
        {
            flag3 = true;
        }
        else
            flag3 = false;
        print(flag3);
        if (flag1 && flag2 && flag3)
        {
            print("全部放置成功");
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

    /// <summary>
    /// Re-reads the saved state every 0.5 s until solved, since items are placed through other
    /// components.
    /// </summary>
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
