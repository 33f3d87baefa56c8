/*
 * Runs a dialogue panel. showTalk initializes once and, after a 0.5 s timer, loads lines for the
 * talk id from talkInfos, starts the blinking ">>>" and shows the text box. That box's zero-length
 * colour tween calls showTalkText through OnKill. Each line has the form "N-…|text". showTalkText
 * sets the name label from otherInfo, shows speaker N's avatar prefab under OtherTalkRoot, and
 * types the text, revealing the next button when typing ends. Click ignores input until the timer
 * fires. Next steps through lines and closes after the last, pass closes at once, and close
 * destroys the panel before invoking showTalk's callback.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class readMessagePanel : MonoBehaviour
{

    /// <summary>
    /// Holds the children named "1" to "4" in order, so slot i is the child named i+1.
    /// </summary>
    private List<Transform> allAvatarRoot=new List<Transform>();
    private Dictionary<int, int> allOtherPlayer = new Dictionary<int, int>();
    /// <summary>
    /// Speaker numbers in order of first appearance, filled by doSomething and searched by
    /// getIndex_In_TalkSequence.
    /// </summary>
    private List<int> TalkSequence=new List<int>();
    private Transform return_btn;
    private Transform avatar;
    private Transform other;
    private Transform talk;
    private Transform nextBtn;
    private Transform passBtn;
    private Transform pbjRoot;
    private Transform quickOverTalkClick;
    private Image talkImage;
    private Image nameImage;

    private Text talkText;
    private Text nextText;
    private Text passText;
    private Text pbaiText;
    private string nowTalkingOtherPlayerID="";
    public static readMessagePanel instance;
    private int taskIndex;

    private ArrayList talkList;
    public delegate void talkOverCallback();
    private bool isAvatarTalk;
    private bool isOtherTalk;
    public talkOverCallback callB;
    /// <summary>
    /// A value of -1 means no speaker slot has been used yet, which showTalkAvatar treats as the
    /// first-speaker case.
    /// </summary>
    private int nowTalkingOtherPlayer=-1;
    /// <summary>
    /// Typing time per counted character, in seconds.
    /// </summary>
    public float speed;
    private Tweener ter;
    private bool isinit;
    private Transform OtherTalkRoot;

    private Vector3 oldTextPos;
    private Transform talkTextTr;
    private float curSpriterWidth;

    void Awake()
    {
        init();
    }
    void init()
    {
        // Both Awake and showTalk call init, and this flag makes every call after the first return
        // at once.
        if (isinit)
            return;
        instance = this;
        Transform allAvatarTT = transform.Find("allAvatarRoot");
        // A missing child adds null here, which fails only later, when that slot is used.
        for(int i=0;i<4;i++)
        {
            allAvatarRoot.Add(allAvatarTT.Find((i+1)+""));
        }
        OtherTalkRoot = transform.Find("OtherTalkRoot");
        quickOverTalkClick = transform.Find("quickOverTalkClick");
         return_btn = transform.Find("return");
         avatar = transform.Find("avatar");
         other = transform.Find("other");
        talk = transform.Find("info");
        pbjRoot = talk.Find("pbj");
        talkImage = transform.Find("info").gameObject.GetComponent<Image>();
        nextBtn = transform.Find("next");
        talkTextTr = transform.Find("info");
        talkText = talkTextTr.Find("Text").gameObject.GetComponent<Text>();
        nameImage= talkTextTr.Find("Image").gameObject.GetComponent<Image>();
        nextText = nextBtn.Find("Text").gameObject.GetComponent<Text>();
        passBtn = transform.Find("pass");
        passText = passBtn.Find("Text").gameObject.GetComponent<Text>();
        pbaiText = pbjRoot.GetComponent<Text>();
        oldTextPos = talkTextTr.localPosition;



        // All four buttons route to Click, which tells them apart by comparing transforms.
        EventInterface.AddOnEvent(return_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(quickOverTalkClick.gameObject, gameObject, "Click", "onClick");

        EventInterface.AddOnEvent(nextBtn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(passBtn.gameObject, gameObject, "Click", "onClick");
        isinit = true;
    }
    public void showTalk(int talkID,talkOverCallback CB=null)
    {
        print(44);
        callB = CB;
        init();
        // A pending start timer is cancelled first, so a second showTalk within 0.5 s replaces the
        // first talk.
        if (startTimerID != 0)
            timerManager.GetInstance().cancelTimer(startTimerID);
        print(55);
        // startShow turns true only inside this callback, so Click ignores every input until the
        // delay has passed.
        startTimerID= timerManager.GetInstance().addTimer(0.5f, delegate (int timerID, object userData) {

            talkList = talkInfos.getTalkList(talkID);
            // Starts the ">>>" blink, which loops for the panel's lifetime through showTextNext
            // and showTextNext1.
            showTextNext1();
            showAvatar();
            startShow = true;
        });

    }
    void doSomething()
    {
        List<string> speakers = new List<string>();
        // Records each distinct speaker number except 3 and 4. For example, speakers 1, 3, 2, 1
        // give [1, 2].
        for (int i = 0; i < talkList.Count; i++)
        {
            string[] talkStr = ((string)talkList[i]).Split('|');
            int avatarNumTemp = int.Parse(talkStr[0].Split('-')[0]);
            if (avatarNumTemp ==3 || avatarNumTemp == 4)
            {
                continue;
            }
            if (!TalkSequence.Contains(avatarNumTemp))
            {
                TalkSequence.Add(avatarNumTemp);
                speakers.Add(talkStr[0]);
            }
        }

    }
    Image initImage(Transform tr,string AvatarId)
    {

        // The id is trimmed before building the path. When no sprite exists at avatar/<id>, this
        // returns null and the Image keeps its old sprite.
        AvatarId = AvatarId.Trim();
        Sprite image = Resources.Load("avatar/" + AvatarId, typeof(Sprite)) as Sprite;

        if (image == null)
        {
            print("没有找到资源avatar/" + AvatarId);
            return null;
        }
        curSpriterWidth = image.rect.width;
        tr.GetComponent<Image>().sprite = image;
        tr.GetComponent<Image>().SetNativeSize();
        return tr.GetComponent<Image>();
    }
    void showTalkAvatar(int index,string playerID)
    {
        // There are three cases: the first speaker ever; the same slot with a new id, which
        // reskins OtherTalkRoot's first child; or another slot, whose speaker is sent back before
        // the new one is loaded.
        if (nowTalkingOtherPlayer == -1)
        {
            Transform other = allAvatarRoot[index].GetChild(0);
            Image otherImage= initImage(other, playerID);
        }
        else
        {
            if (nowTalkingOtherPlayer== index)
            {
                if (nowTalkingOtherPlayerID != playerID)
                {
                    Image otherImage = initImage(OtherTalkRoot.GetChild(0), playerID);
                }
            }
            else
            {
                letsOtherBack();
                Transform other = allAvatarRoot[index].GetChild(0);
                Image otherImage = initImage(other, playerID);
            }
        }
        // Remembered so the next call can compare slot and id.
        nowTalkingOtherPlayer = index;
        nowTalkingOtherPlayerID = playerID;
    }
    int getIndex_In_TalkSequence(int numb)
    {
        for (int i = 0; i < TalkSequence.Count; i++)
        {
            if (TalkSequence[i] == numb)
                return i;
        }
        // Returns -1 when the number is not in the sequence.
        return -1;
        
    }
    void letsOtherBack()
    {
        // Needs nowTalkingOtherPlayer to be a valid slot. The child keeps its world position when
        // reparented and then tweens to the slot origin, 0.7 scale and grey over 0.2 s.
        Transform other = OtherTalkRoot.GetChild(0);
        other.SetParent(allAvatarRoot[nowTalkingOtherPlayer],true);
        other.DOLocalMove(new Vector3(0,0,0), 0.2f);
        other.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 0.2f);
        other.GetComponent<Image>().DOColor(new Color32(133, 133, 133, 255), 0.2f);
    }
    void showAvatarProfb(int index)
    {
        GameObject target=null;
        // Hides every child and remembers the one named after the speaker number, so each prefab
        // is instantiated at most once and reused afterwards.
        for(int i=0;i< OtherTalkRoot.childCount; i++)
        {
            OtherTalkRoot.GetChild(i).gameObject.SetActive(false);
            if (OtherTalkRoot.GetChild(i).name==index+"")
                target = OtherTalkRoot.GetChild(i).gameObject;
        }
        if (target == null)
        {
            target = Resources.Load("avatar/" + index, typeof(GameObject)) as GameObject;
        }
        else
        {
            target.gameObject.SetActive(true);
            return;
        }
        
        // If no prefab exists at avatar/<index>, nothing is shown for this speaker.
        if (target)
        {
            target = GameObject.Instantiate(target);
            target.name = index + "";
            // Passing false keeps the prefab's local values, and the position is then centred.
            target.transform.SetParent(OtherTalkRoot, false);
            target.transform.localPosition = Vector2.zero;
        }
    }

    void showTalkText()
    {
        string[] talkStr = ((string)talkList[taskIndex]).Split('|');
        // The speaker number comes before the first '-' in the part before '|'. Speaker 2, for
        // example, reads otherInfo key 102.
        pbaiText.text = otherInfo.getInfo(int.Parse(talkStr[0].Split('-')[0])+100);
        int avatarNumTemp = int.Parse(talkStr[0].Split('-')[0]);
        showAvatarProfb(avatarNumTemp);

        // Duration is the length minus 23 for each "<color=#" and minus each listed punctuation
        // mark. For example, 40 characters with one colour tag and two commas give 40 - 23 - 2 =
        // 15; at speed 0.05 that is 0.75 s.
        int charLength = talkStr[1].Length;
        int charColorLength = 0;
        charColorLength += System.Text.RegularExpressions.Regex.Matches(talkStr[1], "<color=#").Count;
        charLength -= 23 * charColorLength;
        int punctuationCount = 0;

        string[] marks = new string[] { ",", "，", "。", "！","？" };
        for (int i = 0; i < marks.Length; i++)
        {
            punctuationCount += System.Text.RegularExpressions.Regex.Matches(talkStr[1],marks[i]).Count;
        }
        charLength-=punctuationCount;
        float speedTemp = charLength * speed;

        talkText.text = "";
        nextBtn.gameObject.SetActive(false);
        if(ter!=null)
            ter.Kill();
        // The OnKill shows the next button whether typing ends by itself or is completed early
        // through quickOverTalkClick.
        ter = talkText.DOText(talkStr[1], speedTemp).OnKill(showNextButton);
    }
    void showTextNext()
    {
        // These two methods call each other through OnKill, clearing and retyping ">>>" every half
        // second.
        nextText.DOText("", 0.5f).OnKill(showTextNext1);
    }
    void showTextNext1()
    {
        nextText.DOText(">>>", 0.5f).OnKill(showTextNext);
    }
    void changeImage(Transform tr, string index)
    {
        // Parsing normalises the id, so "03" loads avatar/avatar_3.
        index = int.Parse(index)+"";
        Sprite image = Resources.Load("avatar/avatar_" + index, typeof(Sprite)) as Sprite;

        if (image == null)
        {
            print("没有找到资源");
            return;
        }
        curSpriterWidth = image.rect.width;
        tr.GetComponent<Image>().sprite = image;
    }
    void showAvatar()
    {
        talk.gameObject.SetActive(true);
        // A zero-length tween used only so that its OnKill starts showTalkText.
        DG.Tweening.ShortcutExtensions46.DOColor(talkImage, new Color(1, 1, 1, 1), 0).SetEase(Ease.InFlash).OnKill(showTalkText);
    }
    void showNextButton()
    {
        // instance is cleared in OnDestroy, so a tween ending after destruction leaves the button
        // alone.
        if (instance != null)
            nextBtn.gameObject.SetActive(true);
    }


	void Update () {
        


    }
    private bool startShow;
    private int startTimerID;

    void OnDestroy()
    {
        instance = null;
    }
    public void Click(GameObject go)
    {
        if (!startShow)
            return;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Transform Tgo = go.transform;

        if (Tgo == return_btn)
        {
            PanelManager.GetInstance().lastPanel();
            return;
        }
        if(Tgo== nextBtn)
        {
            nextBtn.gameObject.SetActive(false);
            taskIndex++;
            talkText.text ="";
            pbaiText.text = "";
            // Once the index reaches the count, the talk is over. With three lines, the third next
            // click makes it 3 and closes.
            if(taskIndex == talkList.Count)
            {
                // The zero-length fade is only a hook, so close runs from its OnKill.
                nameImage.DOColor(new Vector4(1,1,1,0), 0).OnKill(close);
                return;
            }
            showTalkText();
            return;
        }
        if(Tgo== passBtn)
        {
            passBtn.gameObject.SetActive(false);
            nameImage.DOColor(new Vector4(1, 1, 1, 0), 0).OnKill(close);
        }
        if (Tgo== quickOverTalkClick)
        {
            // Complete jumps the text to full length, and the tween's OnKill then shows the next
            // button.
            if(ter!=null)
                ter.Complete();
        }
    }
    public void close()
    {
        // DestroyObject is deferred to the end of the frame, so the callback still runs on this
        // call.
        DestroyObject(gameObject);
        if (callB != null)
            callB.Invoke();
    }
}
