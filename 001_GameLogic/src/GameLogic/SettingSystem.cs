/*
 * Tracks the frame rate and adjusts a three-level graphics quality to it. Update counts frames and
 * publishes the count once per second as the FPS. It steps quality down after more than 5 s below
 * 20 FPS, or up after more than 5 s at or above it. SwitchGameQuality stores the new level, shows
 * or hides objects on layers 20 and 21 to match, shows a notice and publishes the change. Hidden
 * objects are kept in _hiddenGOs so that a later switch can find them and show them again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameLogic;
using Mango;
using LuaInterface;

namespace GameLogic
{
    public class SettingSystem : Singleton<SettingSystem>
    {
        const float CHECK_FRAME_DURATION = 5.0f;

        const float CHECK_INTERVAL = 1;
        const float FPS_THRESHOLD = 20;
        int frameNum = 0;   // 当前时间内的贞数
        int fpsNum = 0;     // 当前的FPS
        float lastCheckTime = 0;
        float checkDownDuration = 0;
        float checkUpDuration = 0;

        // Layer 20/21 objects deactivated by the quality setting, kept so they can be shown again.
        List<GameObject> _hiddenGOs = new List<GameObject>();

        // 玩家当前的图形画质等级
        GameQualityEffect _curQualityEffect = GameQualityEffect.High;
        public GameQualityEffect CurQualityEffect
        {
            get
            {
                return _curQualityEffect;
            }
        }

        public void Init()
        {
            LoggerHelper.Info("当前图形质量等级:" + QualitySettings.GetQualityLevel(), true);
            // Caps rendering at 30 frames per second, the ceiling for the FPS that Update
            // measures.
            Application.targetFrameRate = 30;
        }

        public void Update()
        {
            frameNum++;

            float current = Time.time;
            if (current >= lastCheckTime + CHECK_INTERVAL)
            {
                // The frames counted since the last check become the FPS, so a check that fires
                // late, after 1.2 s for example, reports the raw count for that span.
                fpsNum = frameNum;
                frameNum = 0;
                lastCheckTime = current;

                // 向界面广播FPS数值的改变
                Mango.EventDispatcher.TriggerEvent<int>("LogicEvent.SettingEvent.RefreshFPS", fpsNum);
            }

            // Each frame adds to one duration and resets the other, so only an unbroken run
            // counts; fpsNum changes once a second, so a run spans whole readings.
            if (fpsNum < FPS_THRESHOLD)
            {
                checkDownDuration += Time.deltaTime;
                checkUpDuration = 0;
            }
            else
            {
                checkUpDuration += Time.deltaTime;
                checkDownDuration = 0;
            }

            if (checkDownDuration > CHECK_FRAME_DURATION)
            {
                checkDownDuration = 0;

                // Every step needs a new run of more than 5 s, so quality falls at most one level
                // per run: High to Normal, then Low after another 5 s.
                if (CurQualityEffect > GameQualityEffect.Low)
                {
                    SwitchGameQuality(CurQualityEffect - 1);
                }
            }
            else if (checkUpDuration > CHECK_FRAME_DURATION)
            {
                checkUpDuration = 0;

                if (CurQualityEffect < GameQualityEffect.High)
                {
                    SwitchGameQuality(CurQualityEffect + 1);
                }
            }
        }

        /// <summary>
        /// 切换场景的图形画质等级
        /// </summary>
        /// <param name="effect"></param>
        public void SwitchGameQuality(GameQualityEffect effect)
        {
            _curQualityEffect = effect;

            // Objects hidden earlier are inactive and not returned by the search below, so they
            // are re-evaluated from the kept list first.
            GameObject[] hiddenGOs = _hiddenGOs.ToArray();
            _hiddenGOs.Clear();
            foreach (GameObject go in hiddenGOs)
            {
                if (go != null)
                    SetGameObjectQuality(go, false);
            }

            // FindObjectsOfType returns only active objects, and each is checked alone without
            // recursion; objects hidden earlier were already handled from the list.
            UnityEngine.Object[] allGOs = GameObject.FindObjectsOfType(typeof(GameObject));
            foreach (GameObject go in allGOs)
            {
                // 根据层级设置不同的场景画质
                SetGameObjectQuality(go, false);
            }

            // Shows a notice for the three known levels; any other value shows none but is still
            // published.
            switch (_curQualityEffect)
            {
                case GameQualityEffect.High:
                    LuaSystem.Instance.ShowStaticText("自动调整为高清模式");
                    break;
                case GameQualityEffect.Normal:
                    LuaSystem.Instance.ShowStaticText("自动调整为标准模式");
                    break;
                case GameQualityEffect.Low:
                    LuaSystem.Instance.ShowStaticText("自动调整为极速模式");
                    break;
            }

            Mango.EventDispatcher.TriggerEvent<GameQualityEffect>("LogicEvent.SettingEvent.GameQualitySwitch", _curQualityEffect);
        }

        public void SetGameObjectQuality(GameObject go, bool recursion)
        {
            switch (go.layer)
            {
                case 20:
                    // Layer 20 objects stay active only at High; layer 21 objects stay active at
                    // Normal or above.
                    go.SetActive(_curQualityEffect >= GameQualityEffect.High);
                    break;
                case 21:
                    go.SetActive(_curQualityEffect >= GameQualityEffect.Normal);
                    break;
                default:
                    break;
            }

            // Each inactive object on these layers is recorded once. The list is cleared at the
            // start of every switch, so objects shown again drop out of it.
            if ((go.layer == 20 || go.layer == 21) && !go.activeSelf && !_hiddenGOs.Contains(go))
            {
                _hiddenGOs.Add(go);
            }

            // With recursion every descendant is handled the same way; SwitchGameQuality passes
            // false.
            if (recursion)
            {
                foreach (Transform t in go.transform)
                {
                    SetGameObjectQuality(t.gameObject, recursion);
                }
            }
        }
    }
}
