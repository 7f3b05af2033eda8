/*
 * Measures round-trip time to the server. Update sends a PingReq carrying the send time in
 * milliseconds every half second. PingResp turns the echoed time into a ping clamped to 10..500
 * ms, and a timeout publishes 500 on the same event.
 */
using Mango;
using System;
using UnityEngine;
using GameLogic;
using LuaInterface;

namespace GameLogic
{
    public class PingSystem : Singleton<PingSystem>
    {
        //Ping检测时间间隔
        const float PING_MAX_TIME = 0.5f;
        float lastPingResp = 0;

        float lastCheckTime = 0;
        float checkInterval = PING_MAX_TIME;

        public void Update()
        {
            CheckPing();
        }

        /// <summary>
        /// 检查Ping
        /// </summary>
        void CheckPing()
        {
            float current = Time.time;
            if (current >= lastCheckTime + checkInterval)
            {
                lastCheckTime = current;
                SendPingReq();
            }

            // 超时未收到回包，ping值按500处理
            if (current - lastPingResp > PING_MAX_TIME + checkInterval)
            {
                // With both intervals at 0.5 s this fires on every frame once a second passes
                // without a reply, including before the first reply, since lastPingResp starts at
                // 0.
                Mango.EventDispatcher.TriggerEvent<int>("LogicEvent.PingEvent.RefreshFPS", 500);
            }
        }

        private void SendPingReq()
        {
            if (GameWorld.Instance.thePlayer == null)
            {
                return;
            }

            // Milliseconds since start; Time.time 12.3456 sends 12345.
            uint time = (uint)Math.Floor(Time.time * 1000);
            GameWorld.Instance.thePlayer.RpcCall("PingReq", time);
        }

        public void PingResp(uint time)
        {
            lastPingResp = Time.time;
            // A request sent at 12345 and answered at Time.time 12.425 gives 80 ms.
            int ping = (int)Math.Floor(Time.time * 1000 - time);
            if (ping < 10)
            {
                ping = 10;
            }
            else if (ping > 500)
            {
                // Results over 500 ms are clamped to 500.
                ping = 500;
            }
            Mango.EventDispatcher.TriggerEvent<int>("LogicEvent.PingEvent.RefreshFPS", ping);
        }
    }
}
