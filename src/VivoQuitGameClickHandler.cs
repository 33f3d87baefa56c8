/*
 * Turns a UI Image into a quit button that asks the Vivo SDK to exit, taking clicks at most once a
 * second.
 */
using System;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

public class VivoQuitGameClickHandler : MonoBehaviour
{
    [Inject] private VivoSdkManager VivoSdk;

    void Start()
    {
        GetComponent<Image>()
            .OnPointerClickAsObservable().ThrottleFirst(TimeSpan.FromSeconds(1)).TakeUntilDestroy(this)
            .Subscribe(_ =>
            {
                // Nothing binds the [Inject] field; the manager homePanel built is taken instead.
                if (VivoSdk == null) VivoSdk = VivoSdkManager.Instance;
                // Off Android this does nothing. On Android the SDK's answer ends in
                // Application.Quit.
                VivoSdk.QuitApplication();
            });
    }
}
