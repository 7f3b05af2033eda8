/*
 * Tests for the Mango core services: the event dispatcher's typed and object-array listeners,
 * timers driven by Tick, the table-cell converters and Lua table packing, and MangoTime with
 * facing helpers. Every event test uses a new key, so listeners left by other tests are never
 * triggered. Timer tests call Advance, which sleeps and runs engine frames until Time.time has
 * moved on by the given amount. Only after that does Tick let a due timer fire.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Mango;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The rules of the Mango core services: events, timers, table values and server time.
    /// </summary>
    public class MangoCoreTests
    {
        /// <summary>
        /// The values let ConvertValue's test read "2" as Rocket.
        /// </summary>
        enum Weapon
        {
            Gun = 1,
            Rocket = 2,
        }

        static string NewKey()
        {
            // A key unique to each test, because listeners are never removed in most tests here.
            return "Test." + Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// Runs frames until the stand-in's game time has moved on by the milliseconds.
        /// </summary>
        static void Advance(int ms)
        {
            float end = Time.time + ms / 1000f;
            while (Time.time < end)
            {
                // Each pass sleeps 10 ms of real time and runs a frame, so Time.time keeps moving
                // forward.
                Thread.Sleep(10);
                EngineHost.RunFrame();
            }
        }

        #region EventDispatcher

        [Fact]
        public void TypedTriggerReachesListenersOfItsTypesOnly()
        {
            string key = NewKey();
            List<string> got = new List<string>();
            EventDispatcher.AddEventListener<uint, string>(key, (a, b) => got.Add(a + b));
            // The int listener shares the key, but a trigger with (uint, string) does not reach
            // it.
            EventDispatcher.AddEventListener<int>(key, a => got.Add("int"));
            EventDispatcher.TriggerEvent<uint, string>(key, 7u, "x");
            Assert.Equal(new[] { "7x" }, got);
        }

        [Fact]
        public void TypedTriggerReachesObjectsListenersOfItsKey()
        {
            string key = NewKey();
            object[] got = null;
            EventDispatcher.AddEventListener_Objects(key, args => got = args);
            // A typed trigger also reaches the key's object-array listeners, with the arguments in
            // order.
            EventDispatcher.TriggerEvent(key, (byte)1, 5u);
            Assert.Equal(new object[] { (byte)1, 5u }, got);
        }

        [Fact]
        public void ObjectsTriggerReachesTypedListenersWithConvertedArguments()
        {
            string key = NewKey();
            uint got = 0;
            EventDispatcher.AddEventListener<uint>(key, v => got = v);
            // A double in the object array is converted to the listener's uint: 42.0 becomes 42.
            EventDispatcher.TriggerEvent_Objects(key, new object[] { 42.0 });
            Assert.Equal(42u, got);
        }

        [Fact]
        public void RemovedListenersAreNotCalled()
        {
            string key = NewKey();
            int calls = 0;
            Action typed = () => calls++;
            Action<object[]> untyped = args => calls++;
            EventDispatcher.AddEventListener(key, typed);
            EventDispatcher.AddEventListener_Objects(key, untyped);
            // The typed and object-array listeners are removed through their own calls.
            EventDispatcher.RemoveEventListener(key, typed);
            EventDispatcher.RemoveEventListener_Objects(key, untyped);
            EventDispatcher.TriggerEvent(key);
            Assert.Equal(0, calls);
        }

        #endregion

        #region Timers and the effect queue

        [Fact]
        public void OneShotTimerFiresOnceAfterItsDelay()
        {
            TimerManager timers = TimerManager.Create();
            int calls = 0;
            // A 50 ms one-shot timer whose callback adds its argument, 1.
            timers.AddTimer<int>(50, n => calls += n, 1);
            // The first Tick comes before the delay has passed, so nothing fires.
            timers.Tick();
            Assert.Equal(0, calls);
            Advance(60);
            timers.Tick();
            // The second Tick after the delay shows that the timer is gone once it has fired.
            Advance(60);
            timers.Tick();
            Assert.Equal(1, calls);
        }

        [Fact]
        public void IntervalTimerRepeats()
        {
            TimerManager timers = TimerManager.Create();
            int calls = 0;
            // Start 0 and interval 30 ms; each Tick falls 40 ms after the last, so each of the
            // three fires once.
            timers.AddTimer(0, 30, () => calls++);
            for (int i = 0; i < 3; i++)
            {
                timers.Tick();
                Advance(40);
            }
            Assert.Equal(3, calls);
        }

        [Fact]
        public void DeletedTimersDoNotFire()
        {
            TimerManager timers = TimerManager.Create();
            int calls = 0;
            uint one = timers.AddTimer(0, () => calls++);
            uint two = timers.AddTimer(0, 10, () => calls++);
            timers.DelTimer(one);
            // Timers can be deleted one by one or as a list of ids.
            timers.DelTimer(new List<uint> { two });
            Advance(20);
            timers.Tick();
            Assert.Equal(0, calls);
        }

        #endregion

        #region Table values

        [Fact]
        public void ConvertValueReadsCellsAsTheirTypes()
        {
            // Spaces around list items are ignored.
            Assert.Equal(new List<int> { 1, 2, 3 }, Utils.ConvertValue("1, 2,3", typeof(List<int>)));
            Assert.Equal(new Dictionary<int, int> { { 1, 2 }, { 3, 4 } }, Utils.ConvertValue("1:2,3:4", typeof(Dictionary<int, int>)));
            Assert.Equal(Weapon.Rocket, Utils.ConvertValue("2", typeof(Weapon)));
            Assert.Equal(1.5f, Utils.ConvertValue("1.5", typeof(float)));
            Assert.Equal(true, Utils.ConvertValue("1", typeof(bool)));
            // An empty cell reads as the type's default, here 0.
            Assert.Equal(0, Utils.ConvertValue("", typeof(int)));
            Assert.Equal(new Vector3(1, 2, 3), Utils.ConvertValue("1,2,3", typeof(Vector3)));
        }

        [Fact]
        public void MapAndListParsersSkipEmptyItems()
        {
            // The empty item is skipped and "bad", which has no ':', gives no entry, leaving
            // 10:200.
            Assert.Equal(new Dictionary<int, int> { { 10, 200 } }, Utils.ConvertValueDictionary<int, int>(Utils.ParseMap("10:200,,bad", ':', ',')));
            // The empty middle item and the trailing comma give nothing.
            Assert.Equal(new List<uint> { 4, 5 }, Utils.ConvertValueList<uint>(Utils.ParseList("4,,5,", ',')));
        }

        [Fact]
        public void LuaTablesPackAndParseNestedValues()
        {
            Dictionary<int, List<float>> harms = new Dictionary<int, List<float>> { { 9, new List<float> { 1.5f, 2f } } };
            LuaTable table;
            Assert.True(Utils.PackLuaTable(harms, out table));
            // The table text numbers list items from 1, as Lua does.
            Assert.Equal("{[9]={[1]=1.5,[2]=2}}", table.ToString());
            Dictionary<int, List<float>> back;
            Assert.True(Utils.ParseLuaTable(table, out back));
            Assert.Equal(harms[9], back[9]);
            List<int> wrong;
            // Parsing the same table into a List<int> fails and returns false.
            Assert.False(Utils.ParseLuaTable(table, out wrong));
        }

        #endregion

        #region MangoTime and facing

        [Fact]
        public void TimeStampsAndDatesConvertInTheServerTimeZone()
        {
            // In zone 8, 08:00 on 1970-01-01 is stamp 0.
            MangoTime.Instance.SetTimeZone(8);
            Assert.Equal(0, MangoTime.GetTimeStamp(1970, 1, 1, 8, 0, 0));
            // A leap day's last second converts to a stamp and back.
            Assert.Equal(new DateTime(2024, 2, 29, 23, 59, 59), MangoTime.Instance.GetDateTimeBySecond(MangoTime.GetTimeStamp(2024, 2, 29, 23, 59, 59)));
            MangoTime.Instance.SetTimeFromServer(1000);
            // From server time 1000, the span to 1100 is 100 seconds, or 99 if a second has passed
            // since the set.
            Assert.InRange(MangoTime.Instance.CalculateTimeSpanSecond(1100), 99, 100);
        }

        [Fact]
        public void CountdownAndIntervalTexts()
        {
            // 3725 seconds is 1 hour, 2 minutes and 5 seconds.
            Assert.Equal("01:02:05", MangoTime.IntToCountdownString(3725));
            // Negative values read as zero.
            Assert.Equal("00:00:00", MangoTime.IntToCountdownString(-5));
            // With a 3-hour interval counted from midnight, the next boundary after 04:10 is
            // 06:00.
            Assert.Equal(new DateTime(2024, 1, 1, 6, 0, 0), MangoTime.GetNextDatetimeFromInterval(new DateTime(2024, 1, 1, 4, 10, 0), 3 * 3600));
        }

        [Fact]
        public void FaceAndPositionFollowTheTransformHierarchy()
        {
            GameObject go = new GameObject("facing");
            go.transform.position = new Vector3(1, 5, 1);
            // The target's height is ignored: from (1, 5, 1) toward (2, 0, 1) points along +x,
            // which is face 90.
            Utils.RotateToTarget(go.transform, new Vector3(2, 0, 1));
            Assert.Equal(90, Utils.GetFace(go.transform));
            // Toward (1, 0, 0) points along -z, which is face 180.
            Utils.RotateToTarget(go.transform, new Vector3(1, 0, 0));
            Assert.Equal(180, Utils.GetFace(go.transform));
            GameObject parent = new GameObject("parent");
            parent.transform.eulerAngles = new Vector3(0, 90, 0);
            go.transform.SetParent(parent.transform);
            // SetParent keeps the world rotation by default, so the face stays 180 under a parent
            // turned 90.
            Assert.Equal(180, Utils.GetFace(go.transform));
            UnityEngine.Object.DestroyImmediate(parent);
        }

        #endregion
    }
}
