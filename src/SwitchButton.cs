using UnityEngine;

using System;

public class SwitchButton : MonoBehaviour {

    [SerializeField]
    protected bool status;

    /// <summary>
    /// OnClickイベント。
    /// </summary>
    Action<bool> onClickEvent;
    /// <summary>
    /// OnClickイベント。（非同期）
    /// 同期じゃないと戻ってこない場合は非同期を使ってください。
    /// </summary>
    Action<bool, Action, Action> onClickEventAsync;

    /// <summary>
    /// ボタンのステータス。
    /// true：クリック状態がON
    /// false：クリック状態がOFF
    /// </summary>
    protected bool Status
    {
        get { return status; }
    }

    /// <summary>
    /// OnClickイベントを登録する。
    /// </summary>
    public void SetOnClickEvent(Action<bool> @event)
    {
        // Replaces any earlier handler; only one is kept, and null clears it.
        this.onClickEvent = @event;
    }
    /// <summary>
    /// OnClickイベントを登録する。（非同期）
    /// 同期処理がなく、戻ってこない場合は一概に非同期処理を使ってください。
    /// </summary>
    public void SetOnClickEventAsync(Action<bool, Action, Action> @event)
    {
        this.onClickEventAsync = @event;
    }

    /// <summary>
    /// ボタン押下時。
    /// </summary>
    protected virtual void OnClick()
    {
        // The state flips first, then the sync handler gets the new value, then On or Off runs,
        // and the async handler is called last.
        status = !status;
        if (null != onClickEvent) onClickEvent(status);

        if (status) On(); else Off();

        // The async handler receives the new state plus OnAsync and OffAsync to call once its work
        // is done; nothing here calls them.
        if (null != onClickEventAsync) onClickEventAsync(status, OnAsync, OffAsync);
    }

    /// <summary>
    /// ボタン押下（ONにする）時。処理はオーバーライドしてそれぞれ決める。
    /// </summary>
    protected virtual void On() { }
    /// <summary>
    /// ボタン押下（OFFにする）時。処理はオーバーライドしてそれぞれ決める。
    /// </summary>
    protected virtual void Off() { }
    /// <summary>
    /// ボタン押下時の非同期処理。ONにした時。
    /// </summary>
    protected virtual void OnAsync() { }
    /// <summary>
    /// ボタン押下時の非同期処理。OFFにした時。
    /// </summary>
    protected virtual void OffAsync() { }
}
