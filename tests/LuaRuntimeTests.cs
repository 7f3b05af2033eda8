/*
 * Tests that run Lua scripts through the project's wrapped C# types. Open packs the given path and
 * source pairs into a Lua.zip under a new folder. It points persistentDataPath there only while a
 * LuaScriptMgr is made, then starts it. Each test sets globals through mgr.lua, runs a file with
 * DoFile, checks the values it returns and destroys the manager in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using LuaInterface;
using RalvaTix;
using Xunit;

/// <summary>
/// The uLua stand-in on KeraLua, driven through the project's own wraps: scripts come from a Lua.zip
/// in a fresh persistent folder, as the launcher leaves it.
/// </summary>
public class LuaRuntimeTests
{
    /// <summary>
    /// Writes the scripts into &lt;persistent&gt;/AssetBundles/Lua.zip and opens a LuaScriptMgr on it.
    /// </summary>
    static LuaScriptMgr Open(params string[] pathsAndSources)
    {
        // A new GUID folder per call, so every manager reads only its own zip.
        string persistent = Path.Combine(Path.GetTempPath(), "lua-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(persistent, "AssetBundles"));
        using (ZipArchive zip = ZipFile.Open(Path.Combine(persistent, "AssetBundles", "Lua.zip"), ZipArchiveMode.Create))
        {
            // The arguments come in pairs: an entry path at an even index, followed by its source.
            for (int i = 0; i < pathsAndSources.Length; i += 2)
            {
                using (Stream stream = zip.CreateEntry(pathsAndSources[i]).Open())
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(pathsAndSources[i + 1]);
                    stream.Write(bytes, 0, bytes.Length);
                }
            }
        }
        // The manager takes its Lua.zip when made; the engine's path is put back at once.
        string saved = UnityEngine.Application.persistentDataPath;
        UnityEngine.Application.persistentDataPath = persistent;
        LuaScriptMgr mgr = new LuaScriptMgr();
        UnityEngine.Application.persistentDataPath = saved;
        // Start is called after the path is put back; the zip was taken when the manager was made.
        mgr.Start();
        return mgr;
    }

    [Fact]
    public void ScriptCallsWrappedMethodAndReadsAndWritesWrappedField()
    {
        // noticeText is static, so it is saved here and restored in finally.
        List<NoticeInfo> saved = NoticeXml.noticeText;
        List<NoticeInfo> first = new List<NoticeInfo> { new NoticeInfo { content = "hello" } };
        List<NoticeInfo> second = new List<NoticeInfo> { new NoticeInfo { content = "world" } };
        NoticeXml.noticeText = first;
        LuaScriptMgr mgr = Open("t/main.lua", @"
            local before = RalvaTix.NoticeXml.GetNotice()
            local list = RalvaTix.NoticeXml.noticeText
            RalvaTix.NoticeXml.noticeText = second
            return before, RalvaTix.NoticeXml.GetNotice(), list, Kvp_Int_Int.New(2, 3).Value");
        try
        {
            // The global must be set before DoFile, because the script assigns it to the wrapped
            // field.
            mgr.lua["second"] = second;
            object[] results = mgr.DoFile("t/main.lua");

            Assert.Equal("hello", results[0]);
            Assert.Equal("world", results[1]);
            // The list read by the script comes back as the same object, not as a copy.
            Assert.Same(first, results[2]);
            Assert.Same(second, NoticeXml.noticeText);
            // Lua returns the pair's Value of 3 as the double 3.0.
            Assert.Equal(3.0, results[3]);
        }
        finally
        {
            NoticeXml.noticeText = saved;
            mgr.Destroy();
        }
    }

    [Fact]
    public void ErrorRaisedInWrapIsCaughtByPcallWithItsMessage()
    {
        // The script catches errors from a wrapped call with no constructor and from a field set
        // to a number where a list is expected, then checks that the wrapped class still works.
        LuaScriptMgr mgr = Open("t/main.lua", @"
            local ok, message = pcall(RalvaTix.NoticeXml.New)
            local ok2, message2 = pcall(function() RalvaTix.NoticeXml.noticeText = 5 end)
            return ok, message, ok2, message2, RalvaTix.NoticeXml.GetNotice() ~= nil");
        try
        {
            object[] results = mgr.DoFile("t/main.lua");

            Assert.Equal(false, results[0]);
            Assert.Contains("NoticeXml class does not have a constructor function", (string)results[1]);
            Assert.Equal(false, results[2]);
            Assert.Contains("expected", (string)results[3]);
            // After both errors the script can still call GetNotice.
            Assert.Equal(true, results[4]);
        }
        finally
        {
            mgr.Destroy();
        }
    }

    [Fact]
    public void ChineseTextCrossesBetweenLuaAndCSharp()
    {
        LuaScriptMgr mgr = Open("t/main.lua", @"
            return GameLogic.CSharpBridge.IsOnlyChineseAndEnglish('中文'), '中文' .. text");
        try
        {
            // A Chinese string set from C# is joined in Lua and returned unchanged.
            mgr.lua["text"] = "字";
            object[] results = mgr.DoFile("t/main.lua");

            Assert.Equal(new object[] { true, "中文字" }, results);
        }
        finally
        {
            mgr.Destroy();
        }
    }
}
