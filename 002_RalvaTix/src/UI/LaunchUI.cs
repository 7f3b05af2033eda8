/*
 * Drives the launch screen's version label and progress bar. Callers set a target with
 * SetProgress. Each frame, Update moves the displayed value a fifth of the way toward that target
 * and sizes the bar fill from it, so the bar glides rather than jumps. Start must run before the
 * other methods, since it looks up the child widgets they use.
 */
using UnityEngine;
using UnityEngine.UI;

namespace RalvaTix.UI
{
    /// <summary>
    /// LaunchUI
    /// </summary>
    public sealed class LaunchUI : BaseUI<LaunchUI>
    {
        /// <summary>
        /// Fill size at 100%: the width scales with progress and the height stays fixed.
        /// </summary>
        const float MAX_PROGRESS_BAR_FG_WIDTH = 755f;
        const float MAX_PROGRESS_BAR_FG_HEIGHT = 36f;

        // 进度条动画步进大小（这个值越大动画被分的步数越多）
        const int PROGRESS_BAR_FG_STEP_NUM = 5;

        Text versionInfoText;
        RectTransform progressBarFgRt;
        Text progressBarStatusText;

        // 期望进度
        float nextProgressPercent = 0f;

        // 当前进度
        float currentProgressPercent = 0f;

        /// <summary>
        /// Start
        /// </summary>
        protected override void Start()
        {
            base.Start();

            // These child paths must exist under this object: VersionInfo, ProgressBar/Fg and
            // ProgressBar/Status.
            versionInfoText = transform.FindChild("VersionInfo").GetComponent<UnityEngine.UI.Text>();
            versionInfoText.text = string.Empty;

            progressBarFgRt = transform.FindChild("ProgressBar/Fg") as RectTransform;
            // The fill starts at zero width.
            progressBarFgRt.sizeDelta = new Vector2(0, MAX_PROGRESS_BAR_FG_HEIGHT);

            progressBarStatusText = transform.FindChild("ProgressBar/Status").GetComponent<UnityEngine.UI.Text>();
            progressBarStatusText.text = string.Empty;
        }

        /// <summary>
        /// RefreshVersionInfo
        /// </summary>
        public void RefreshVersionInfo()
        {
            // Shows whatever codes VersionManager holds at the time of the call.
            if (Singleton<VersionManager>.Instance.IsNeedUpdate())
            {
                versionInfoText.text = @"当前版本:" + Singleton<VersionManager>.Instance.localVersionCode + @",最新版本:" +
                    Singleton<VersionManager>.Instance.remoteVersionCode;
            }
            else
            {
                versionInfoText.text = @"当前版本:" + Singleton<VersionManager>.Instance.localVersionCode + @"(已是最新版本)";
            }
        }

        /// <summary>
        /// ResetProgress
        /// </summary>
        public void ResetProgress()
        {
            // Zeroes both values so the bar snaps back to empty; Update only ever moves the bar
            // forward, so it would not shrink otherwise.
            currentProgressPercent = 0f;
            nextProgressPercent = 0f;
            progressBarStatusText.text = string.Empty;
        }

        /// <summary>
        /// SetProgress
        /// </summary>
        public void SetProgress(float percent)
        {
            // Clamped to 0..1; only the target changes here, and Update does the animating.
            nextProgressPercent = Mathf.Clamp01(percent);
        }

        /// <summary>
        /// SetProgressStatusText
        /// </summary>
        public void SetProgressStatusText(string statusText)
        {
            progressBarStatusText.text = statusText;
        }

        void Update()
        {
            // 完成动画
            if (currentProgressPercent < nextProgressPercent)
            {
                // Each frame covers a fifth of the remaining gap: going from 0 toward 1 it reads
                // 0.2, 0.36, 0.488 and so on, closing in without a fixed end. A target below the
                // current value is ignored until ResetProgress.
                float d = nextProgressPercent - currentProgressPercent;
                float s = d / PROGRESS_BAR_FG_STEP_NUM;
                currentProgressPercent += s;
            }

            // 更新进度条宽度
            progressBarFgRt.sizeDelta = new Vector2(currentProgressPercent * MAX_PROGRESS_BAR_FG_WIDTH, MAX_PROGRESS_BAR_FG_HEIGHT);
        }
    }
}
