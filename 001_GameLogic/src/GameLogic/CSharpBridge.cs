/*
 * Static entry points that let script code reach the C# game. They read or drive the local player,
 * forward calls to entities, and run camera effects and SDK, voice chat and version calls. They
 * also edit RectTransforms, convert between two Lua table types and report the platform. The class
 * keeps no state of its own, and each method reads the singletons it needs at the moment it is
 * called. The player input and effect methods look up GameWorld.Instance.thePlayer on every call
 * and do nothing when it is missing, so script code may call them before a player exists. The
 * RectTransform helpers log an error and return instead of throwing when the object or its
 * RectTransform is missing.
 */
using System;
using Mango;
using UnityEngine;
using LuaInterface;
using RalvaTix;
using GameLogic.SceneManagement;
using GameLogic;
using System.Text.RegularExpressions;

namespace GameLogic
{
    public static class CSharpBridge
    {
        //////////////////////////////////////////////////////lua push to c# 、

        public static EntityAvatar GameWorld_GetAvatar()
        {
            // Returned without a presence check, so the caller can get null or a destroyed player
            // when none is in the world.
            return GameWorld.Instance.thePlayer;
        }

        public static void Entity_SetAction(EntityBase entity, int act)
        {
            entity.SetAction(act);
        }
        /// <summary>
        /// params lets script code pass any number of arguments, which reach the entity's RpcCall
        /// as one array.
        /// </summary>
        public static void Entity_RpcCall(EntityBase entity, string func, params object[] args)
        {
            entity.RpcCall(func, args);
        }

        public static void Entity_CastSkill(EntityFightable entity, int skillID, bool fromRpc, byte castFace)
        {
            entity.CastSkill(skillID, fromRpc, castFace);
        }

        public static void UI_CastSkillPanel_Button_Down()
        {
            EntityAvatar thePlayer = GameWorld.Instance.thePlayer;
            // Unity's bool conversion treats a destroyed player like null, so input that arrives
            // after the player is gone is dropped.
            if (thePlayer)
            {
                thePlayer.OnAttackButtonDown();
            }
        }

        public static void UI_CastSkillPanel_Button_Up()
        {
            EntityAvatar thePlayer = GameWorld.Instance.thePlayer;
            if (thePlayer)
            {
                thePlayer.OnAttackButtonUp();
            }
        }

        public static void UI_CastSkillPanel_Button_Drag()
        {
            EntityAvatar thePlayer = GameWorld.Instance.thePlayer;
            if (thePlayer)
            {
                thePlayer.OnAttackButtonDrag();
            }
        }

        public static void UI_CastSkillPanel_Button_Press()
        {
            EntityAvatar thePlayer = GameWorld.Instance.thePlayer;
            if (thePlayer)
            {
                thePlayer.OnAttackButtonPress();
            }
        }

        public static void UI_CastSkillPanel_MinorStick_Down(int key)
        {
            EntityAvatar thePlayer = GameWorld.Instance.thePlayer;
            if (thePlayer)
            {
                // The int key is cast straight to MotorAvatar.BtnID with no range check, so script
                // code must send a value that belongs to that enum; the same holds for the other
                // MinorStick methods.
                thePlayer.OnMinorStickDown((MotorAvatar.BtnID)key);
            }
        }

        public static void UI_CastSkillPanel_MinorStick_Up(int key, bool isCancelSkill)
        {
            EntityAvatar thePlayer = GameWorld.Instance.thePlayer;
            if (thePlayer)
            {
                thePlayer.OnMinorStickUp((MotorAvatar.BtnID)key, isCancelSkill);
            }
        }

        public static void UI_CastSkillPanel_MinorStick_Drag(int key, bool isCancelSkill)
        {
            EntityAvatar thePlayer = GameWorld.Instance.thePlayer;
            if (thePlayer)
            {
                thePlayer.OnMinorStickDrag((MotorAvatar.BtnID)key, isCancelSkill);
            }
        }

        public static void UI_CastSkillPanel_MinorStick_Press(int key, bool isCancelSkill)
        {
            EntityAvatar thePlayer = GameWorld.Instance.thePlayer;
            if (thePlayer)
            {
                thePlayer.OnMinorStickPress((MotorAvatar.BtnID)key, isCancelSkill);
            }
        }

        /// <summary>
        /// Writes the skill stick state into the player's motor: first the two flags, then the
        /// button id, then the direction, so SetRotateAngle runs after the other three are in
        /// place. With no player it logs an error instead of acting.
        /// </summary>
        public static void SetAvatarRotate(bool isDragging, bool isRotateEffect, Vector2 direction, int btnType)
        {
            if (GameWorld.Instance.thePlayer)
            {
                MotorAvatar motor = GameWorld.Instance.thePlayer.motor as MotorAvatar;

                motor.isSkillStickDragging = isDragging;
                motor.isRotateEffect = isRotateEffect;
                motor.SetBtnID(btnType);
                motor.SetRotateAngle(direction);
            }
            else
            {
                LoggerHelper.Error("thePlayer是空的?????",true);
            }
        }

        public static Camera SceneBase_GetMainCamera()
        {
            return SceneBase.GetMainCamera();
        }

        /// <summary>
        /// Divides the given size by the current screen size on each axis; for example width 1920
        /// and height 1080 on a 960 x 540 screen give (2, 2).
        /// </summary>
        public static Vector2 Screen_GetRatio(float width, float height)
        {
            return new Vector2(width / Screen.width, height / Screen.height);
        }

        public static Vector2 ScreenPoint2LocalPoint(RectTransform rt, Vector2 pos, Camera cam)
        {
            Vector2 localPos = Vector2.zero;
            // The bool result of the Unity call is not checked, so the method returns whatever
            // localPos holds after the call even when the point could not be mapped into rt.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, pos, cam, out localPos);
            return localPos;
        }

        /// <summary>
        /// The three camera effect helpers act on the main camera as SceneBase reports it at call
        /// time.
        /// </summary>
        public static void SetMainCameraGray(bool isGray)
        {
            Mango.Utils.CameraBeGray(SceneBase.GetMainCamera(), isGray);
        }

        public static void SetTwirlEffect(Vector2 radius, float angle)
        {
            Mango.Utils.SetTwirlEffect(SceneBase.GetMainCamera(), radius, angle);
        }

        public static void StopTwirlEffect()
        {
            Mango.Utils.StopTwirlEffect(SceneBase.GetMainCamera());
        }


        /// <summary>
        /// Pass-through to the SDK singleton; the name is handed on unchanged.
        /// </summary>
        public static void CallSDKFunc(string funcName)
        {
            SdkSystem.Instance.CallSDKFunc(funcName);
        }

        public static bool CanUseVoiceTalkSystem()
        {
            return VoiceTalkSystem.CanUseVoiceTalkSystem();
        }

        public static void VoiceTalkEndAndSend(string text,int channel)
        {
            VoiceTalkSystem.Instance.SendChat(text,channel);
        }

        public static void DownloadVoiceAndPlay(string voiceKey)
        {
            VoiceTalkSystem.Instance.OnDownLoadAndPlayVoice(voiceKey);
        }

        public static void RemoveObsoleteAudio()
        {
            VoiceTalkSystem.Instance.RemoveObsoleteAudio();
        }


        /// <summary>
        /// 设置响应范围的大小
        /// </summary>
        /// <param name="go">检测的游戏物体</param>
        /// <param name="width">X方向上的宽度</param>
        /// <param name="height">Y方向上的高度</param>
        public static void SetRectTransformSizeDeltaXY(GameObject go, float width, float height)
        {
            if (!go)
            {
                LoggerHelper.Error("go为空引用", true);
                return;
            }

            RectTransform rt = go.GetComponent<RectTransform>();
            if (!rt)
            {
                LoggerHelper.Error("RectTransform为空, go=" + go.name, true);
                return;
            }

            // Both axes are replaced, so the previous size has no effect on the result.
            Vector2 size = rt.sizeDelta;
            size.x = width;
            size.y = height;
            rt.sizeDelta = size;
        }

        public static void SetRectTransformSizeDeltaWidth(GameObject go, float width)
        {
            if (!go)
            {
                LoggerHelper.Error("go为空引用", true);
                return;
            }

            RectTransform rt = go.GetComponent<RectTransform>();
            if (!rt)
            {
                LoggerHelper.Error("RectTransform为空, go=" + go.name, true);
                return;
            }

            // sizeDelta returns a struct copy, so the height is kept by reading the current value,
            // changing only x and assigning the whole vector back.
            Vector2 size = rt.sizeDelta;
            size.x = width;
            rt.sizeDelta = size;
        }


        public static void SetAnchoredPositionXY(GameObject go, float x, float y)
        {
            if (!go)
            {
                LoggerHelper.Error("go为空引用", true);
                return;
            }

            RectTransform rt = go.GetComponent<RectTransform>();
            if (!rt)
            {
                LoggerHelper.Error("RectTransform为空, go=" + go.name, true);
                return;
            }

            rt.anchoredPosition = new Vector2(x, y);
        }

        public static void SetAnchoredPositionX(GameObject go, float x)
        {
            if (!go)
            {
                LoggerHelper.Error("go为空引用", true);
                return;
            }

            RectTransform rt = go.GetComponent<RectTransform>();
            if (!rt)
            {
                LoggerHelper.Error("RectTransform为空, go=" + go.name, true);
                return;
            }

            // Keeps the current y so only x moves; for example (10, 40) with x = 25 becomes (25,
            // 40).
            float y = rt.anchoredPosition.y;
            rt.anchoredPosition = new Vector2(x, y);
        }

        public static string SendTextFilter(string str)
        {
            return VoiceTalkSystem.Instance.SendTextFilter(str);
        }

        public static bool IsContainIllegalWord(string str)
        {
            return VoiceTalkSystem.Instance.IsContainIllegalWord(str);
        }

        /// <summary>
        /// Starts a purchase through the SDK for an amount given as text. A null or empty amount
        /// returns with no call, while text that does not parse as a float still pays, with charge
        /// 0. For example "6" gives 6.0 and "abc" gives 0. The goods fields are fixed, and the
        /// player fields fall back to placeholder values when no player exists.
        /// </summary>
        public static void Pay(string chargeValueInRmb)
        {
            if (string.IsNullOrEmpty(chargeValueInRmb))
            {
                return;
            }

            float charge;
            if (!float.TryParse(chargeValueInRmb, out charge))
            {
                charge = 0;
            }

            string goodsID = "Diamond";
            string goodsName = "钻石点券";
            int goodsNum = 1;  //道具的数量(默认1)
            int rate = 10; //1元=10(等值货币)
            string iconURL = "1";
            string iconKeyWords = "钻石";   //广告模块对应的关键词
            EntityAvatar player = GameWorld.Instance.thePlayer;
            // Each role field checks the player on its own; the value passed as serverZid is the
            // player's nickname.
            string roleID = player ? player.eid.ToString() : "0";
            string serverZid = player ? player.nickName : "神秘人";
            int level = player ? player.level : 0;
            string gameUserName = player ? player.dbid.ToString() : "0";


            SdkSystem.Instance.Pay(goodsID, goodsName, charge, goodsNum, rate, iconURL, iconKeyWords,
                                    roleID, serverZid, level, gameUserName);
        }
        public static void AvatarPlayFx(int id)
        {
            if (GameWorld.Instance.thePlayer)
            {
                GameWorld.Instance.thePlayer.PlayFx(id);
            }
        }
        /// <summary>
        /// 坦精灵图字典的字数
        /// </summary>
        public static int GetSmallEmojiCount()
        {
            return EmojiText.EmojiCount;
        }

        /// <summary>
        /// 删除小笑脸文本 专门针对IPhone输入的一个表情文本换成两个Emoji问题
        /// </summary>
        /// <param name="text"> text: [8=]  </param>
        /// <returns></returns>
        public static string DeleteSmallEmojiText(string text)
        {
            // Deletes one unit from the end of the text, either a whole bracketed emoji token or a
            // single character. Null or empty text comes back unchanged.
            if (text.IsNullOrEmpty())
            {
                return text;
            }

            // Matches tokens of letters and digits inside square brackets, such as "[ok]".
            MatchCollection collection = Regex.Matches(text, @"\[[a-z0-9A-Z]+\]");

            if (collection.Count == 0)
            {
                // With no token anywhere, only the final character goes; "abc" becomes "ab".
                return text.Substring(0, text.Length - 1);
            }

            // The last token is cut whole only when EmojiIndex knows it and its last occurrence
            // ends the text; for example "hi[ok]", with "[ok]" in the index, becomes "hi".
            if (EmojiText.EmojiIndex.ContainsKey(collection[collection.Count - 1].Value)
                && text.LastIndexOf(collection[collection.Count - 1].Value) == text.Length - collection[collection.Count - 1].Length)
            {
                return text.Substring(0, text.Length - collection[collection.Count - 1].Length);
            }

            // A known token that does not end the text, or an unknown token that does, falls back
            // to one character: "hi[ok]x" becomes "hi[ok]".
            return text.Substring(0, text.Length - 1);
        }
        #region [聊天模块只能输入中英文]

        /// <summary>
        /// Returns true only if every character has a code from 19968 to 40891 inclusive or passes
        /// Char.IsUpper or Char.IsLower. Digits, spaces and punctuation make it false, so "ab,"
        /// stops at the comma. An empty string returns true because the loop never runs.
        /// </summary>
        public static bool IsOnlyChineseAndEnglish(string text)
        {
            char[] charArray = text.ToCharArray();

            bool isOnly = true;

            for (int i = 0; i < charArray.Length; i++)
            {
                if ((((int)charArray[i]) < 19968
                        || ((int)charArray[i]) > 40891)
                    && (!Char.IsUpper(charArray[i]) && !Char.IsLower(charArray[i])))
                {
                    isOnly = false;
                    break;
                }
            }

            return isOnly;
        }

        #endregion

        public static string VersionManager_GetCurrentVersion()
        {
            // The local version code is returned as its string form.
            return VersionManager.Instance.localVersionCode.ToString();
        }

        public static Mango.LuaTable ULuaTable_ToMangoLuaTable(LuaInterface.LuaTable srcTable)
        {
            Mango.LuaTable convertTable = new Mango.LuaTable();
            // The new Mango table is filled by LuaUtils from srcTable and returned.
            LuaUtils.ToMangoLuaTable(srcTable, ref convertTable);

            return convertTable;
        }

        public static LuaInterface.LuaTable MangoLuaTable_ToULuaTable(Mango.LuaTable srcTable, LuaInterface.LuaTable destTable)
        {
            // destTable is passed by ref, so the returned reference is whatever it holds after
            // LuaUtils.ToULuaTable, which may not be the one passed in.
            LuaUtils.ToULuaTable(srcTable, ref destTable);
            return destTable;
        }


        /// <summary>
        /// Gives script code .NET composite formatting: "{0}/{1}" with 3 and 10 yields "3/10". A
        /// placeholder index beyond the arguments throws FormatException.
        /// </summary>
        public static string String_Format(string str,params object[] args)
        {
            return string.Format(str, args);
        }
        public static bool IsEditor()
        {
            RuntimePlatform platform = Application.platform;
            // Each platform check compares Application.platform with one Windows and one macOS
            // value.
            return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor;
        }

        public static bool IsPCStandalone()
        {
            RuntimePlatform platform = Application.platform;
            return platform == RuntimePlatform.WindowsPlayer || platform == RuntimePlatform.OSXPlayer;
        }

        public static bool IsWebPlayer()
        {
            RuntimePlatform platform = Application.platform;
            return platform == RuntimePlatform.OSXWebPlayer || platform == RuntimePlatform.WindowsWebPlayer;
        }

        /// <summary>
        /// Always returns false, so any script branch guarded by it never runs.
        /// </summary>
        public static bool IsEditorDebug()
        {
            return false;
        }
    }
}
