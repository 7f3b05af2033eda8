using System;
using UnityEngine;

namespace Mango
{
    /// <summary>
    /// Server time: the server's clock (unix seconds), escape time and opening time as last received, advanced by the
    /// time passed since; dates are in the server's time zone (hours from UTC, the local one until the server sends it).
    /// </summary>
    public class MangoTime
    {
        // The names of FrameworkEvent.TimeEvent (FrameworkDefines.cs), which EntityAvatar listens to.
        const string GetServerTimeStampReq = "FrameworkEvent.TimeEvent.GetServerTimeStamp";
        const string GetServerTimeEscapeReq = "FrameworkEvent.TimeEvent.GetServerTimeEscapeReq";
        const string GetServerOpenTimeReq = "FrameworkEvent.TimeEvent.GetServerOpenTime";
        const string GetServerTimeZoneReq = "FrameworkEvent.TimeEvent.GetServerTimeZone";

        static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Unspecified);

        /// <summary>
        /// The game's clock.
        /// </summary>
        public static MangoTime Instance = new MangoTime();

        int serverSecond;
        float serverSyncTime = -1f;
        int escapeSecond;
        float escapeSyncTime = -1f;
        int serverOpenTime;
        int timeZone = (int)Math.Round(TimeZoneInfo.Local.BaseUtcOffset.TotalHours);

        private MangoTime()
        {
        }

        /// <summary>
        /// Forgets what the server sent.
        /// </summary>
        public void ReleaseMangoTimeData()
        {
            serverSecond = 0;
            serverSyncTime = -1f;
            escapeSecond = 0;
            escapeSyncTime = -1f;
            serverOpenTime = 0;
            timeZone = (int)Math.Round(TimeZoneInfo.Local.BaseUtcOffset.TotalHours);
        }

        /// <summary>
        /// Asks for the server's time stamp, escape time, opening time and time zone.
        /// </summary>
        public void InitTimeFromServer()
        {
            GetTimeFromServer();
            EventDispatcher.TriggerEvent(GetServerTimeEscapeReq);
            EventDispatcher.TriggerEvent(GetServerOpenTimeReq);
            GetTimeZoneFromServer();
        }

        /// <summary>
        /// Asks for the server's time stamp.
        /// </summary>
        public void GetTimeFromServer()
        {
            EventDispatcher.TriggerEvent(GetServerTimeStampReq);
        }

        /// <summary>
        /// Asks for the server's time zone.
        /// </summary>
        public void GetTimeZoneFromServer()
        {
            EventDispatcher.TriggerEvent(GetServerTimeZoneReq);
        }

        /// <summary>
        /// The server's time stamp (unix seconds) now.
        /// </summary>
        public void SetTimeFromServer(int second)
        {
            serverSecond = second;
            serverSyncTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// The server's escape time (seconds) now.
        /// </summary>
        public void SetEscapeTimeFromServer(int second)
        {
            escapeSecond = second;
            escapeSyncTime = Time.realtimeSinceStartup;
        }

        /// <summary>
        /// The server's opening time (unix seconds).
        /// </summary>
        public void SetServerOpenTime(int second)
        {
            serverOpenTime = second;
        }

        public int GetServerOpenTime()
        {
            return serverOpenTime;
        }

        /// <summary>
        /// The server's time zone, hours from UTC.
        /// </summary>
        public void SetTimeZone(int zone)
        {
            timeZone = zone;
        }

        public int GetTimeZone()
        {
            return timeZone;
        }

        /// <summary>
        /// The server's time stamp now (the local clock's until the server sent one).
        /// </summary>
        public int GetSecond()
        {
            if (serverSyncTime < 0f)
            {
                return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
            return serverSecond + (int)(Time.realtimeSinceStartup - serverSyncTime);
        }

        /// <summary>
        /// The escape time now.
        /// </summary>
        public int GetEscapeSecond()
        {
            return escapeSyncTime < 0f ? 0 : escapeSecond + (int)(Time.realtimeSinceStartup - escapeSyncTime);
        }

        public DateTime GetCurrentDateTime()
        {
            return GetDateTimeBySecond(GetSecond());
        }

        public DateTime GetCurrentEscapeDateTime()
        {
            return GetDateTimeBySecond(GetEscapeSecond());
        }

        /// <summary>
        /// The date of a time stamp in the server's time zone.
        /// </summary>
        public DateTime GetDateTimeBySecond(int second)
        {
            return GetTimeFromUnixTimestamp(second);
        }

        /// <summary>
        /// Seconds from now to the time stamp (negative when past).
        /// </summary>
        public int CalculateTimeSpanSecond(int second)
        {
            return second - GetSecond();
        }

        /// <summary>
        /// The time from now to the time stamp.
        /// </summary>
        public TimeSpan CalculateTimeSpanDateTime(int second)
        {
            return TimeSpan.FromSeconds(CalculateTimeSpanSecond(second));
        }

        /// <summary>
        /// The date of a time stamp in the server's time zone.
        /// </summary>
        public static DateTime GetTimeFromUnixTimestamp(long timestamp)
        {
            return epoch.AddSeconds(timestamp + Instance.timeZone * 3600L);
        }

        /// <summary>
        /// The time stamp of midnight of a date in the server's time zone.
        /// </summary>
        public static int GetTimeStamp(int year, int month, int day)
        {
            return GetTimeStamp(year, month, day, 0, 0, 0);
        }

        /// <summary>
        /// The time stamp of a date and time in the server's time zone.
        /// </summary>
        public static int GetTimeStamp(int year, int month, int day, int hour, int minute, int second)
        {
            DateTime date = new DateTime(year, month, day, hour, minute, second, DateTimeKind.Unspecified);
            return (int)((date - epoch).Ticks / TimeSpan.TicksPerSecond - Instance.timeZone * 3600L);
        }

        /// <summary>
        /// Seconds as "hh:mm:ss" (hours may pass 24; negative counts as 0).
        /// </summary>
        public static string IntToCountdownString(int second)
        {
            second = Math.Max(0, second);
            return string.Format("{0:D2}:{1:D2}:{2:D2}", second / 3600, second / 60 % 60, second % 60);
        }

        /// <summary>
        /// The first time after the date that is a whole number of intervals (seconds) past its midnight.
        /// </summary>
        public static DateTime GetNextDatetimeFromInterval(DateTime dateTime, int interval)
        {
            if (interval <= 0)
            {
                return dateTime;
            }
            long passed = (long)(dateTime - dateTime.Date).TotalSeconds;
            return dateTime.Date.AddSeconds((passed / interval + 1) * interval);
        }
    }
}
