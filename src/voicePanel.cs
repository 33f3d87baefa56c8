/*
 * Volume settings popup. Awake sets PanelManager.isUiShow and scales root in. It loads both
 * sliders from audioManager's volumes and routes the close button and both sliders to this object.
 * onSliderChang writes a moved slider's value back to audioManager. The close button shrinks root
 * and destroys the panel, and OnDestroy clears the flag.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class voicePanel : MonoBehaviour
{
    Transform close_btn1, root;
    Transform slider_mainVoice;
    Transform effect_voice;
    void Awake()
    {
        PanelManager.isUiShow = true;
        root = transform.Find("root");
        root.DOScale(new Vector3(1, 1, 1), 0.4f).SetEase(Ease.OutBack);
        close_btn1 = transform.Find("root/close");

        slider_mainVoice = transform.Find("root/mainVoice");
        effect_voice = transform.Find("root/effectVoice");

        // true selects the main volume and false the effect volume. onSliderChang uses the same
        // flags when saving.
        slider_mainVoice.gameObject.GetComponent<Slider>().value = audioManager.GetInstance().GetVolume(true);
        effect_voice.gameObject.GetComponent<Slider>().value = audioManager.GetInstance().GetVolume(false);

        EventInterface.AddOnEvent(close_btn1.gameObject, this.gameObject, "onClick", "onClick");
        EventInterface.AddOnEvent(slider_mainVoice.gameObject, this.gameObject, "onSliderChang", "onSliderChang");
        EventInterface.AddOnEvent(effect_voice.gameObject, this.gameObject, "onSliderChang", "onSliderChang");
    }
    private void OnDestroy()
    {
        PanelManager.isUiShow = false;
    }
    public void onClick(GameObject go)
    {
        Transform tr = go.transform;
        audioManager.GetInstance().PlaySoundEffect("music/btnCommon");
        // Every click plays the sound first, but only the close button closes the panel.
        if (tr == close_btn1)
        {
            root.DOScale(new Vector3(0, 0, 0), 0.3f).SetEase(Ease.InQuart).OnKill(() =>
            {
                Destroy(gameObject);
            });
        }
    }
    public void onSliderChang(GameObject go)
    {
        Transform tr = go.transform;
        // The slider's current value goes straight to SetVolume, so each change applies
        // immediately.
        if (slider_mainVoice == tr)
        {
            float value = slider_mainVoice.gameObject.GetComponent<Slider>().value;
            audioManager.GetInstance().SetVolume(value, true);
        } else if (tr == effect_voice)
        {
            float value = effect_voice.gameObject.GetComponent<Slider>().value;
            audioManager.GetInstance().SetVolume(value, false);
        }
    }
    void Update()
    {
        
    }
}
