/*
 * A rating-invitation popup. Start finds the refuse, rate and close buttons under "bg" and tweens
 * "bg" to unit scale over half a second with DOTween. It then hands each button to EventInterface
 * with the method name Click and fills the four Text fields in the device language. Click plays
 * the common button sound and compares the clicked transform by reference with the stored buttons.
 * Close and refuse only destroy the panel, while rate destroys it and then calls GameManager's
 * goToPJ.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PJPanel : MonoBehaviour
{
    /// <summary>
    /// These are set only in Start, and Click compares against them by reference, so a click
    /// arriving before Start matches none of them and only plays the sound.
    /// </summary>
    private Transform jujue_btn;
    private Transform pj_btn;
    private Transform close_btn;
    public Text tex1;
    public Text tex2;
    public Text btnText1;
    public Text btnText2;
    private void Start()
    {
        jujue_btn = transform.Find("bg/jujue");
        pj_btn = transform.Find("bg/goto");
        close_btn = transform.Find("bg/close");
        // If "bg" already sits at scale 1 in the prefab, this tween changes nothing visible.
        transform.Find("bg").DOScale(new Vector3(1, 1, 1), 0.5f);
        EventInterface.AddOnEvent(pj_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(close_btn.gameObject, gameObject, "Click", "onClick");
        EventInterface.AddOnEvent(jujue_btn.gameObject, gameObject, "Click", "onClick");

        // The four Text fields are public and are not looked up here, so each must be assigned in
        // the inspector or changeText throws on the first null one.
        changeText();
    }
    public void Click(GameObject go)
    {
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        Transform Tgo = go.transform;
        // Close and refuse behave the same, and neither reaches GameManager.
        if (Tgo == close_btn|| Tgo== jujue_btn)
        {
            Destroy(gameObject);
            return;
        }
        if (Tgo == pj_btn)
        {
            // Unity's Destroy takes effect at the end of the frame, so goToPJ still runs after it.
            Destroy(gameObject);
            GameManager.GetInstance().goToPJ();
         
            return;
        }
    }
    void changeText()
    {

        // The enum is compared by its name string, so "Chinese" and "ChineseSimplified" are
        // separate cases with identical text, and any unlisted language falls to default.
        switch (Application.systemLanguage.ToString())
        {
            case "ChineseSimplified":
                tex1.text = "感谢您下载我们的游戏\n\n诚恳的邀请给个评价";
                tex2.text = "已评价请忽略";
                btnText1.text = "拒绝";
                btnText2.text = "评价";
                break;
            case "Korean":
                tex1.text = "우리의 게임을 다운로드 해 주셔서 감사합니다\n\n성실한 초대 평가할";
                tex2.text = "무시이 평가되었다";
                btnText1.text = "거부";
                btnText2.text = "평가";
                break;
            case "Chinese":
                tex1.text = "感谢您下载我们的游戏\n\n诚恳的邀请给个评价";
                tex2.text = "已评价请忽略";
                btnText1.text = "拒绝";
                btnText2.text = "评价";
                break;
            case "English":
                tex1.text = "Thank you for downloading our game\n\nSincere invitation to an evaluation";
                tex2.text = "Has been rated please ignore";
                btnText1.text = "Refuse";
                btnText2.text = "Evaluation";
                break;
            case "French":
                tex1.text = "Merci de télécharger nos jeux\n\nUne invitation sincère à évaluer";
                tex2.text = "Il a été évalué Ignorer";
                btnText1.text = "refuser";
                btnText2.text = "évaluer";
                break;
            case "German":
                tex1.text = "Vielen Dank für das Herunterladen unserer Spiele\n\nEine aufrichtige Einladung zu bewerten";
                tex2.text = "Es wurde Ignorieren bewertet";
                btnText1.text = "abschlagen";
                btnText2.text = "bewerten";
                break;
            case "Japanese":
                tex1.text = "私たちのゲームをダウンロードしていただき、ありがとうございます\n\n評価する誠実な招待状";
                tex2.text = "無視することが評価されました";
                btnText1.text = "断ります";
                btnText2.text = "評価します";
                break;
            case "Russian":
                tex1.text = "Благодарим Вас за загрузку наших игр\n\nИскреннее приглашение оценить";
                tex2.text = "Это было оценено Игнорируйте";
                btnText1.text = "отказываться";
                btnText2.text = "оценивать";
                break;
            case "ChineseTraditional":
                tex1.text = "感謝您下載我們的遊戲\n\n誠懇的邀請給個評價";
                tex2.text = "已評價請忽略";
                btnText1.text = "拒絕";
                btnText2.text = "評價";
                break;
            // Unlisted languages get the same English strings as the "English" case.
            default:
                tex1.text = "Thank you for downloading our game\n\nSincere invitation to an evaluation";
                tex2.text = "Has been rated please ignore";
                btnText1.text = "Refuse";
                btnText2.text = "Evaluation";
                break;
        }
    }
}
