/*
 * Downloads two promotion lists, one under game/ and one under home/, turns each listed icon into
 * a Sprite and signals listeners when a set is complete. Start calls init to set the base URL,
 * keeps the object across scene loads, then calls DownLoadConfig, which starts one coroutine per
 * list. Each list coroutine parses pipe-separated lines into a dictionary keyed by id and then
 * starts one image coroutine per id. When the sprite count equals the listed id count, the
 * matching flag is set and the event or action fires; showGameAD and showHomeAD check that flag
 * before instantiating their panel prefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoreGameManager : MonoBehaviour {

    private static GameObject obj;
    public delegate void EventHandler(bool value);
    /// <summary>
    /// Raised with false when a config download fails and with true once every game/ icon has
    /// loaded; the home/ failure path also raises it.
    /// </summary>
    public static event EventHandler downLodeOver;
    /// <summary>
    /// Maps the id in a line's second column to its first column, the link that gameMoreGame opens;
    /// each id is also parsed to int as the iconInfo key.
    /// </summary>
    public Dictionary<string, string> urlList = new Dictionary<string, string>();
    public Dictionary<int, Sprite> iconInfo = new Dictionary<int, Sprite>();

    public Dictionary<string, string> urlList_icon = new Dictionary<string, string>();
    public Dictionary<int, Sprite> iconInfo_icon = new Dictionary<int, Sprite>();
    private string MoreGameURL = "";
    /// <summary>
    /// Lines whose third column equals this value are skipped, so the running game never lists
    /// itself.
    /// </summary>
    private string GameID = GameManager.GameID;
    private static MoreGameManager instance;
    public bool isHaveInfo;
    public bool isHaveInfo_home;


    /// <summary>
    /// Invoked only once every home/ icon has loaded.
    /// </summary>
    public System.Action downLodeOver_icon;
    // Use this for initialization
    void Start () {
        // Must run before DownLoadConfig, since every request URL is built from MoreGameURL.
        init();
        DontDestroyOnLoad(gameObject);
        DownLoadConfig();
    }
	
    void init()
    {
        MoreGameURL = "http://203.0.113.10/sample_moregame_ios/";
    }

	void OnDestroy () {
    }

    /// <summary>
    /// 获取唯一实例
    /// </summary>
    public static MoreGameManager GetInstance()
    {
        if (instance == null)
        {
            obj = new GameObject();
            obj.name = "MoreGameManager";
            instance = obj.AddComponent(typeof(MoreGameManager)) as MoreGameManager;
        }
        return instance;
    }

    public void DownLoadConfig()
    {
        // Each list is fetched only while still empty, so calling again after a successful parse
        // neither refetches nor re-adds keys.
        if (urlList.Count <= 0)
        {
            StartCoroutine(UploadConfig());
        }

        if (urlList_icon.Count <= 0)
        {
            StartCoroutine(UploadConfig1());
        }
    }

    public void deleCall(EventHandler callbc)
    {
        downLodeOver -= callbc;
    }

    IEnumerator UploadConfig()
    {
        print(1111);
        // The current time, to the second, is appended as a query value so each request URL
        // differs and a cached copy is not returned.
        string yyyymmdd = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        WWW www = new WWW(MoreGameURL + "game/config.txt?v=" + yyyymmdd);
        yield return www;
        print(www.text);
        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
            if (downLodeOver != null)
                downLodeOver(false);
        }
        else
        {
            print(www.text);
            isHaveInfo = false;
            // A line a|3|x, with x not equal to GameID, adds key "3" mapped to a; lines with fewer
            // than three columns, such as a blank last line, are skipped.
            string[] lines = www.text.Split('\n');
            foreach (string s in lines)
            {
                // Removing carriage returns lets files with Windows line endings parse the same as
                // plain newline files.
                string line = s.Replace("\r", "");
                print(line);
                string[] urlString = line.Split('|');
                if (urlString.Length < 3)
                    continue;
                if (urlString[2] != GameID)
                {
                    urlList.Add(urlString[1], urlString[0]);
                }
            }
            // Image loads start only after the whole list is parsed, so urlList.Count is final
            // before any completion check runs.
            configDownLoadOver();
        }
        www.Dispose();
    }

    IEnumerator UploadConfig1()
    {
        string yyyymmdd = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        WWW www = new WWW(MoreGameURL + "home/config.txt?v=" + yyyymmdd);
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            print(www.error);
            isHaveInfo_home = false;
            // A failed home/ list is reported through downLodeOver with false, not through
            // downLodeOver_icon.
            if (downLodeOver != null)
                downLodeOver(isHaveInfo_home);
        }
        else
        {
            string[] lines = www.text.Split('\n');
            foreach (string s in lines)
            {
                string line = s.Replace("\r", "");
                print(line);
                string[] urlString = line.Split('|');
                if (urlString.Length < 3)
                    continue;
                if (urlString[2] != GameID)
                {
                    urlList_icon.Add(urlString[1], urlString[0]);
                }
            }
            configDownLoadOver1();
        }
        www.Dispose();
    }

    void configDownLoadOver()
    {
        foreach (string urlConfig in urlList.Keys)
        {
            StartCoroutine(downLoadImage(urlConfig));
        }
    }
    void configDownLoadOver1()
    {
        foreach (string urlConfig in urlList_icon.Keys)
        {
            StartCoroutine(downLoadImage1(urlConfig));
        }
    }

    IEnumerator downLoadImage(string index)
    {
        string yyyymmdd = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        // For id 3 this requests game/3.PNG under the base URL, again with a time-based query
        // value.
        string iconUrl = MoreGameURL + "game/" + index +".PNG?v=" + yyyymmdd;

        WWW w = new WWW(iconUrl);
        yield return w;
        // A failed image is not counted, so iconInfo.Count can then reach at most urlList.Count
        // minus one, and the ready signal does not fire.
        if (!string.IsNullOrEmpty(w.error))
        {
            w.Dispose();
            yield break;
        }
        Texture2D texture = w.texture;
        w.Dispose();
        Sprite icon = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        // The count check runs after every add, so whichever download finishes last raises the
        // event, regardless of completion order.
        iconInfo.Add(System.Int32.Parse(index), icon);
        if (iconInfo.Count == urlList.Count)
        {
            isHaveInfo = true;
            if (downLodeOver != null)
                downLodeOver(true);
            print("图片下载完成");
        }
    }

    IEnumerator downLoadImage1(string index)
    {
        string yyyymmdd = System.DateTime.Now.ToString("yyyyMMddHHmmss");
        string iconUrl = MoreGameURL + "home/" + index + ".PNG?v=" + yyyymmdd;

        WWW w = new WWW(iconUrl);
        yield return w;
        if (!string.IsNullOrEmpty(w.error))
        {
            w.Dispose();
            yield break;
        }
        Texture2D texture = w.texture;
        w.Dispose();
        Sprite icon = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

        iconInfo_icon.Add(System.Int32.Parse(index), icon);
        // Same completion rule as the game/ set: the last sprite added sets isHaveInfo_home and
        // invokes downLodeOver_icon.
        if (iconInfo_icon.Count == urlList_icon.Count)
        {
            isHaveInfo_home = true;
            if (downLodeOver_icon != null)
                downLodeOver_icon();
        }
    }

    /// <summary>
    /// Does nothing until every game/ icon has loaded; otherwise loads the prefab from Resources
    /// and parents it under the object found at uiRootPath, keeping its local layout.
    /// </summary>
    public void showGameAD(string ResourcePath = "Prefabs/public/gameMoreGame", string uiRootPath = "Canvas_ui/Root")
    {
        if (!isHaveInfo)
            return;
        GameObject o = Instantiate(Resources.Load(ResourcePath) as GameObject);
        GameObject go = GameObject.Find(uiRootPath);

        o.transform.SetParent(go.transform, false);

        o.gameObject.SetActive(true);
    }

    public void showHomeAD(string ResourcePath = "Prefabs/public/homeMoreGame", string uiRootPath = "Canvas_scene/PanelRoot/homePanel")
    {
        // Returns without effect until every home/ icon has loaded.
        if (!isHaveInfo_home)
            return;
        GameObject o = Instantiate(Resources.Load(ResourcePath) as GameObject);
        GameObject go = GameObject.Find(uiRootPath);

        o.transform.SetParent(go.transform, false);

        o.gameObject.SetActive(true);
    }
}
