using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Mango
{
    /// <summary>
    /// Timers: callbacks after a delay, once or repeated, in milliseconds of game time (Time.time);
    /// they run in Tick, which the owner calls each frame.
    /// </summary>
    public class TimerManager
    {
        class Timer
        {
            public uint id;
            public long due;
            public uint interval;
            public Action action;
        }

        readonly Dictionary<uint, Timer> timers = new Dictionary<uint, Timer>();
        uint lastId;

        /// <summary>
        /// A new timer manager.
        /// </summary>
        public static TimerManager Create()
        {
            return new TimerManager();
        }

        /// <summary>
        /// Drops every timer of the manager (null is ignored).
        /// </summary>
        public static void Destroy(TimerManager timerManager)
        {
            if (timerManager != null)
            {
                timerManager.timers.Clear();
            }
        }

        static long Now
        {
            get { return (long)((double)Time.time * 1000.0); }
        }

        /// <summary>
        /// Calls the action once after delay ms; returns the timer's id (never 0).
        /// </summary>
        public uint AddTimer(uint delay, Action action)
        {
            return AddTimer(delay, 0, action);
        }

        /// <summary>
        /// Calls the action after start ms, then every interval ms (0: once); returns the timer's id.
        /// </summary>
        public uint AddTimer(uint start, uint interval, Action action)
        {
            lastId = lastId == uint.MaxValue ? 1 : lastId + 1;
            timers[lastId] = new Timer { id = lastId, due = Now + start, interval = interval, action = action };
            return lastId;
        }

        /// <summary>
        /// Calls the action with the argument once after delay ms; returns the timer's id.
        /// </summary>
        public uint AddTimer<T>(uint delay, Action<T> action, T arg)
        {
            return AddTimer(delay, 0, () => action(arg));
        }

        /// <summary>
        /// Stops the timer.
        /// </summary>
        public void DelTimer(uint id)
        {
            timers.Remove(id);
        }

        /// <summary>
        /// Stops the timers.
        /// </summary>
        public void DelTimer(List<uint> ids)
        {
            if (ids != null)
            {
                foreach (uint id in ids)
                {
                    timers.Remove(id);
                }
            }
        }

        /// <summary>
        /// Runs the timers that are due, earliest first; one-shot timers end, repeated ones wait another interval.
        /// Timers added while it runs wait for the next Tick.
        /// </summary>
        public void Tick()
        {
            long now = Now;
            foreach (Timer timer in timers.Values.Where(t => t.due <= now).OrderBy(t => t.due).ThenBy(t => t.id).ToList())
            {
                if (!timers.ContainsKey(timer.id))
                {
                    continue;
                }
                if (timer.interval == 0)
                {
                    timers.Remove(timer.id);
                }
                else
                {
                    timer.due = Math.Max(timer.due + timer.interval, now + 1);
                }
                try
                {
                    timer.action();
                }
                catch (Exception e)
                {
                    LoggerHelper.Except(e, "timer " + timer.id);
                }
            }
        }
    }
}
