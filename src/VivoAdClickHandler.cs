/*
 * Makes a UI Image act as a button that runs one Vivo ad action on the shared VivoSdkManager, with
 * the action chosen by AdType in the inspector.
 */
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

public class VivoAdClickHandler : MonoBehaviour
{
    [Inject] private VivoSdkManager VivoSdk;

    public Type AdType;
    
    void Start()
    {
        // Needs an Image on the same object. ThrottleFirst lets the first click through and drops
        // any others within one second, and TakeUntilDestroy ends the subscription with the
        // object.
        GetComponent<Image>()
            .OnPointerClickAsObservable().ThrottleFirst(TimeSpan.FromSeconds(1)).TakeUntilDestroy(this)
            .Subscribe(_ =>
            {
                // Nothing binds the [Inject] field; the manager homePanel built is taken instead.
                if (VivoSdk == null) VivoSdk = VivoSdkManager.Instance;
                switch (AdType)
                {
                    case Type.显示Banner:
                        VivoSdk.ShowBanner();
                        break;
                    case Type.隐藏Banner:
                        VivoSdk.HideBanner();
                        break;
                    case Type.展示插页:
                        VivoSdk.ShowInterstial();
                        break;
                    case Type.展示激励视频:
                        // The empty callback gives no reward, and false means no panel is shown
                        // when no video is ready.
                        VivoSdk.ShowVideo(() =>
                        {
                            
                        },false);
                        break;
                    case Type.展示开屏:
                        VivoSdk.ShowSplash();
                        break;
                }
            });
    }

    public enum Type
    {
        显示Banner,
        隐藏Banner,
        展示插页,
        展示激励视频,
        展示开屏,
    }
}
