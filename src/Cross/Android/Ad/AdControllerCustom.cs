/*
 * Plays ads and runs the enable hook of the base AdController only while Status is non-null; when
 * Status is null, each override returns without calling the base. The check runs on every call, so
 * a Status assigned later lets later calls through.
 */
using UnityEngine;

using System;

using Cross.Android.Ad;

namespace Cross.Android.Ad
{
    /// <summary>
    /// ステータスが設定されている場合のみ広告を処理する。
    /// </summary>
    public class AdControllerCustom : AdController
    {
        protected bool JudgeStage
        {
            get { return null != Status; }
        }

        public override void Play()
        {
            if (JudgeStage) base.Play();
        }

        public override void Play(bool load, bool show, Action<bool> judgeResult, Action<bool> loadResult, Action<bool> showResult, Action<bool> closeResult, Action<bool> @finally)
        {
            if (JudgeStage) base.Play(load, show, judgeResult, loadResult, showResult, closeResult, @finally);
        }

        protected override void OnEnable()
        {
            if (JudgeStage) base.OnEnable();
        }
    }
}
