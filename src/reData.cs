/*
 * A confirmation dialog that resets saved progress. Start finds the buttons, tweens the root in
 * and sets the texts. Clicking yes calls clearAllData and then GameManager.goHome. Any of the
 * three buttons then plays the sound and scales the dialog out, and the dialog is destroyed when
 * the tween is killed. The static clearAllData and clearUnityData can also run without the dialog.
 * They delete PlayerPrefs keys by fixed names and by level- and page-indexed patterns, and clear
 * the SQL store.
 */
using UnityEngine;
using UnityEngine.UI;

using DG.Tweening;


public class reData : MonoBehaviour
{
    Transform close_btn, root, cancel_btn, YES_btn;
    Text te1, te2;
    int level;
    void Start()
    {
        close_btn = transform.Find("root/close");
        cancel_btn = transform.Find("root/quxiao");
        YES_btn = transform.Find("root/yes");


        root = transform.Find("root");
        te1 = root.Find("Text").GetComponent<Text>();
        te2 = root.Find("Text1").GetComponent<Text>();
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        NewEventInterface.AddOnEvent(cancel_btn, Click);
        NewEventInterface.AddOnEvent(close_btn, Click);
        NewEventInterface.AddOnEvent(YES_btn, Click);

        te1.text = otherInfo.getInfo(36);
        te2.text = otherInfo.getInfo(9); 
        YES_btn.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(10);
        cancel_btn.Find("Text").GetComponent<Text>().text = otherInfo.getInfo(11); 
    }

    public void SetLevel(int l)
    {
        level = l;
    }

    void Click(Transform tr)
    {

        // clearAllData runs before goHome, so the home scene starts with the data already removed.
        if (tr == YES_btn)
        {
            clearAllData();
            GameManager.GetInstance().goHome("");
        }
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        root.DOScale(new Vector3(0, 0, 0), 0.4f).SetEase(Ease.InBack).OnKill(() =>
        {
            Destroy(gameObject);
        });
    }
    public static void clearAllData()
    {
        // PlayerPrefs are cleared first, then the SQL data. DeleAll runs Max_level times and not
        // at all when Max_level is 0.
        clearUnityData();
        for (int i = 0; i < GameManager.Max_level; i++)
        {
            SQLManager.GetInstance().DeleAll();

        }
    }
    public static void clearUnityData()
    {

        // deleKeysData removes the keys listed in each index string and then the index entry
        // itself.
        deleKeysData("allTownKey");
        deleKeysData("taskManagerText");
        PlayerPrefs.DeleteKey("goldCount");
        PlayerPrefs.DeleteKey("MainMuisc");
        PlayerPrefs.DeleteKey("TownPos");
        PlayerPrefs.DeleteKey("PlayerPos");
        PlayerPrefs.DeleteKey("deadTimer");
        PlayerPrefs.DeleteKey("s16Position");
        PlayerPrefs.DeleteKey("s5Position");
        PlayerPrefs.DeleteKey("s6Position");
        PlayerPrefs.DeleteKey("g1_showDJS");
        PlayerPrefs.DeleteKey("IsPassOver");
        PlayerPrefs.DeleteKey("IsPassOver_7");
        PlayerPrefs.DeleteKey("startTalkOne");
        for (int i = 0; i < GameManager.Max_level; i++)
        {
            // The help panels save their page as "new_showPage" + level, levels counted from 1.
            PlayerPrefs.DeleteKey("new_showPage" + (i + 1));

            // Page keys are not looked up. Keys for pages 0 to 199 are deleted whether they exist
            // or not; for level 2 that is "PageOpOver2_0" to "PageOpOver2_199".
            for (int page = 0; page < 200; page++)
            {
                PlayerPrefs.DeleteKey("PageOpOver" + (i + 1) + "_" + page);
            }

        }
        for (int i = 0; i < GameManager.Max_level; i++)
        {
            PlayerPrefs.DeleteKey("curScene_" + (i + 1));
            PlayerPrefs.DeleteKey("curSceneTX_" + (i + 1));
            // When i is 6, that is level 7, "levelUnlock7" is kept, so that level's unlock
            // survives a reset.
            if (i != 6)
            {
                PlayerPrefs.DeleteKey("levelUnlock" + (i + 1));
            }
        }

        PlayerPrefs.DeleteKey("curLevel");
        PlayerPrefs.DeleteKey("curPassLevel");
        for (int i = 1; i <= 7; i++)
        {
            PlayerPrefs.DeleteKey("g1_blq_" + i);
        }
        GameManager.GetInstance().deleAllEvent();
        // Covers scenes 1 to 3 and keys 1 to 19, from "pos_scene1_1" to "pos_scene19_3", which is
        // 57 keys.
        for (int scene = 1; scene <= 3; scene++)
        {
            for (int Key = 1; Key < 20; Key++)
            {
                PlayerPrefs.DeleteKey("pos_scene" + Key + "_" + scene);
            }
        }
    }

    static void deleKeysData(string data)
    {
        // The stored value is a comma-separated list of key names. An empty or missing value skips
        // the loop, and the index key is deleted either way. Each split part is used as it stands,
        // so any spaces stay part of the key name.
        string keys = PlayerPrefs.GetString(data, "");
        if (keys != "")
        {
            string[] kl = keys.Split(',');
            for (int i = 0; i < kl.Length; i++)
            {
                PlayerPrefs.DeleteKey(kl[i]);
            }
        }
        PlayerPrefs.DeleteKey(data);
    }
}
