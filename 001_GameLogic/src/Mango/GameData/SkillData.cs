/*
 * Row types for the skill, skill_action, skill_charge and weapon tables. Each overrides SetData,
 * which receives a row id and a map from column name to cell text. A column is parsed only when
 * its key is present, so an absent column leaves the property at its default: 0 for ints and null
 * for lists, maps and strings. Integer cells use Convert.ToInt32, which returns 0 for a null cell
 * but throws FormatException for an empty or non-integer text such as "1.5". List and map cells go
 * through Utils.ParseList and Utils.ParseMap, then through the Utils converters.
 */
using System;
using System.Collections.Generic;
using Mango.GameData;
using UnityEngine;

namespace Mango.GameData
{
    /// <summary>
    /// One row of the "skill" table; absent columns keep their defaults.
    /// </summary>
    public class SkillData : GameData<SkillData>
    {
        /// <summary>
        /// Each row type exposes its table name as a public static field; nothing in these classes
        /// reads it.
        /// </summary>
        public static readonly string fileName = "skill";
        /// <summary>
        /// The id is set first, then each known column is copied. Columns not listed here are
        /// ignored. Calling SetData again overwrites only the columns present in the new row and
        /// keeps earlier values for the rest.
        /// </summary>
        public override void SetData(KeyValuePair<int, Dictionary<string, string>> _item)
        {
            this.id = _item.Key;

            Dictionary<string, string> _data = _item.Value;
            if (_data.ContainsKey("useAction"))
            {
                string data = _data["useAction"];
                // Throws for any cell that is not a whole number, which stops this row's parse
                // partway, with earlier columns already assigned.
                useAction = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("victimAction"))
            {
                string data = _data["victimAction"];
                victimAction = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("actionDuration"))
            {
                string data = _data["actionDuration"];
                actionDuration = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("canMove"))
            {
                string data = _data["canMove"];
                // Stored as the raw integer from the cell; no range check is made here.
                canMove = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("cdClient"))
            {
                string data = _data["cdClient"];
                cdClient = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("common"))
            {
                string data = _data["common"];
                common = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("chargeID"))
            {
                string data = _data["chargeID"];
                chargeID = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("timingID"))
            {
                string data = _data["timingID"];
                timingID = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("autoRotate"))
            {
                string data = _data["autoRotate"];
                // The cell goes to Utils.ParseList with ',' as the separator, and the pieces are
                // converted to a List<int>.
                autoRotate = Utils.ConvertValueList<int>(Utils.ParseList(data, ','));
            }
            if (_data.ContainsKey("distance"))
            {
                string data = _data["distance"];
                distance = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("effectiveRadius"))
            {
                string data = _data["effectiveRadius"];
                // Parsed with InvariantCulture, so "2.5" reads as 2.5 even where the device locale
                // uses ',' as the decimal mark. The int columns pass no culture.
                effectiveRadius = System.Convert.ToSingle(data, System.Globalization.CultureInfo.InvariantCulture);
            }
            if (_data.ContainsKey("arrowFx"))
            {
                string data = _data["arrowFx"];
                // Kept as raw text; an empty cell gives an empty string, while an absent column
                // gives null.
                arrowFx = data;
            }
            if (_data.ContainsKey("effectiveRangeFx"))
            {
                string data = _data["effectiveRangeFx"];
                effectiveRangeFx = data;
            }
            if (_data.ContainsKey("effectiveRangeFxCanMove"))
            {
                string data = _data["effectiveRangeFxCanMove"];
                effectiveRangeFxCanMove = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("sfx"))
            {
                string data = _data["sfx"];
                // Utils.ParseMap receives ':' and ',' as its separators, and the result is
                // converted to int keys and int values.
                sfx = Utils.ConvertValueDictionary<int, int>(Utils.ParseMap(data, ':', ','));
            }
            if (_data.ContainsKey("sound"))
            {
                string data = _data["sound"];
                // Same list parsing as autoRotate; an absent column leaves the property null, so
                // readers must handle null.
                sound = Utils.ConvertValueList<int>(Utils.ParseList(data, ','));
            }
            if (_data.ContainsKey("nextSkill"))
            {
                string data = _data["nextSkill"];
                // Stored as an int; this class does not check that the referenced row exists.
                nextSkill = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("comboTimes"))
            {
                string data = _data["comboTimes"];
                comboTimes = Utils.ConvertValueList<int>(Utils.ParseList(data, ','));
            }
        }

        #region 属性
        /// <summary>
        /// The action the caster plays.
        /// </summary>
        public int useAction { get; protected set; }
        /// <summary>
        /// The hit action of the target.
        /// </summary>
        public int victimAction { get; protected set; }
        /// <summary>
        /// How long the caster is held by the skill, in ms.
        /// </summary>
        public int actionDuration { get; protected set; }
        /// <summary>
        /// 0: the caster can not move while the skill runs.
        /// </summary>
        public int canMove { get; protected set; }
        /// <summary>
        /// Cooldown in ms.
        /// </summary>
        public int cdClient { get; protected set; }
        /// <summary>
        /// Common cooldown in ms.
        /// </summary>
        public int common { get; protected set; }
        /// <summary>
        /// The skill_charge row.
        /// </summary>
        public int chargeID { get; protected set; }
        /// <summary>
        /// The skill_charge row of a timed charge.
        /// </summary>
        public int timingID { get; protected set; }
        /// <summary>
        /// [angle ×100, target layers] of the auto aim.
        /// </summary>
        public List<int> autoRotate { get; protected set; }
        /// <summary>
        /// Reach, in world units.
        /// </summary>
        public int distance { get; protected set; }
        /// <summary>
        /// Radius of the hit area.
        /// </summary>
        public float effectiveRadius { get; protected set; }
        /// <summary>
        /// Prefab of the aim arrow.
        /// </summary>
        public string arrowFx { get; protected set; }
        /// <summary>
        /// Prefab of the hit area marker.
        /// </summary>
        public string effectiveRangeFx { get; protected set; }
        /// <summary>
        /// 1: the hit area marker moves with the bomb.
        /// </summary>
        public int effectiveRangeFxCanMove { get; protected set; }
        /// <summary>
        /// fx id → delay in ms.
        /// </summary>
        public Dictionary<int, int> sfx { get; protected set; }
        /// <summary>
        /// Sounds, one picked at random.
        /// </summary>
        public List<int> sound { get; protected set; }
        /// <summary>
        /// The next skill of a combo, 0 for none.
        /// </summary>
        public int nextSkill { get; protected set; }
        /// <summary>
        /// [cooldown, combo window] in ms.
        /// </summary>
        public List<int> comboTimes { get; protected set; }
        #endregion
    }

    /// <summary>
    /// Row of the skill_action table. It holds an action's type, animation, effects, timing,
    /// movement extras and hit reactions, parsed column by column with the same present-only rule
    /// as SkillData.
    /// </summary>
    public class SkillActionData : GameData<SkillActionData>
    {
        public static readonly string fileName = "skill_action";
        public override void SetData(KeyValuePair<int, Dictionary<string, string>> _item)
        {
            this.id = _item.Key;

            Dictionary<string, string> _data = _item.Value;
            if (_data.ContainsKey("type"))
            {
                string data = _data["type"];
                // The enum cast accepts any int, so a number with no named SkillActionType member
                // still loads without error.
                type = (SkillActionType)System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("act"))
            {
                string data = _data["act"];
                act = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("sfx"))
            {
                string data = _data["sfx"];
                // Parsed the same way as SkillData.sfx, with ':' and ',' passed to ParseMap.
                sfx = Utils.ConvertValueDictionary<int, int>(Utils.ParseMap(data, ':', ','));
            }
            if (_data.ContainsKey("removeSfx"))
            {
                string data = _data["removeSfx"];
                // Same map format as sfx; an absent column leaves it null rather than empty.
                removeSfx = Utils.ConvertValueDictionary<int, int>(Utils.ParseMap(data, ':', ','));
            }
            if (_data.ContainsKey("actionBeginDuration"))
            {
                string data = _data["actionBeginDuration"];
                // Plain integer, with no unit conversion in this class.
                actionBeginDuration = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("actionEndDuration"))
            {
                string data = _data["actionEndDuration"];
                actionEndDuration = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("enableStick"))
            {
                string data = _data["enableStick"];
                enableStick = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("charge"))
            {
                string data = _data["charge"];
                charge = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("resetCD"))
            {
                string data = _data["resetCD"];
                resetCD = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("applyRootMotion"))
            {
                string data = _data["applyRootMotion"];
                applyRootMotion = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("removeCollider"))
            {
                string data = _data["removeCollider"];
                removeCollider = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("extraSl"))
            {
                string data = _data["extraSl"];
                extraSl = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("extraSpeed"))
            {
                string data = _data["extraSpeed"];
                extraSpeed = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("extraAccelerate"))
            {
                string data = _data["extraAccelerate"];
                extraAccelerate = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("extraSt"))
            {
                string data = _data["extraSt"];
                extraSt = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("teleportDistance"))
            {
                string data = _data["teleportDistance"];
                teleportDistance = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("hitRecoveryTime"))
            {
                string data = _data["hitRecoveryTime"];
                hitRecoveryTime = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("hitAction"))
            {
                string data = _data["hitAction"];
                hitAction = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("hitFx"))
            {
                string data = _data["hitFx"];
                // Same map parsing as sfx.
                hitFx = Utils.ConvertValueDictionary<int, int>(Utils.ParseMap(data, ':', ','));
            }
            if (_data.ContainsKey("hitExtraSl"))
            {
                string data = _data["hitExtraSl"];
                hitExtraSl = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("hitExtraSpeed"))
            {
                string data = _data["hitExtraSpeed"];
                hitExtraSpeed = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("hitExtraSt"))
            {
                string data = _data["hitExtraSt"];
                hitExtraSt = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("sound"))
            {
                string data = _data["sound"];
                // A separate list from hitSound below; both use ',' as the separator.
                sound = Utils.ConvertValueList<int>(Utils.ParseList(data, ','));
            }
            if (_data.ContainsKey("hitSound"))
            {
                string data = _data["hitSound"];
                hitSound = Utils.ConvertValueList<int>(Utils.ParseList(data, ','));
            }
        }
        #region 属性
        /// <summary>
        /// Defaults to the enum value 0 when the column is absent.
        /// </summary>
        public SkillActionType type { get; protected set; }
        public int act { get; protected set; }
        public Dictionary<int, int> sfx { get; protected set; }
        public Dictionary<int, int> removeSfx { get; protected set; }
        public int actionBeginDuration { get; protected set; }
        public int actionEndDuration { get; protected set; }
        /// <summary>
        /// Computed on first read as the sum of the begin and end durations. For example, 300 and
        /// 450 give 750, which is stored and returned on later reads. A sum of 0 is never stored,
        /// so it is recomputed each time. SetData does not clear the stored value, so after a
        /// non-zero read it stays fixed.
        /// </summary>
        public int actionTotalDuration 
        { 
            get
            {
                if(_actionTotalDuration == 0)
                {
                    _actionTotalDuration = actionBeginDuration + actionEndDuration;
                }
                return _actionTotalDuration;
            }  
        }
        /// <summary>
        /// 0 means the total has not been computed yet.
        /// </summary>
        int _actionTotalDuration;
        public int enableStick { get; protected set; }
        public int charge { get; protected set; }
        public int resetCD { get; protected set; }
        /// <summary>
        /// Kept as an int from the cell; readers decide what non-zero means.
        /// </summary>
        public int applyRootMotion { get; protected set; }
        public int removeCollider { get; protected set; }
        public int extraSl { get; protected set; }
        public int extraSpeed { get; protected set; }
        public int extraAccelerate { get; protected set; }
        public int extraSt { get; protected set; }
        public int teleportDistance { get; protected set; }
        public int hitRecoveryTime { get; protected set; }        
        public int hitAction { get; protected set; }
        /// <summary>
        /// Map parsed like sfx, null when the column is absent.
        /// </summary>
        public Dictionary<int, int> hitFx { get; protected set; }
        public int hitExtraSl { get; protected set; }
        public int hitExtraSpeed { get; protected set; }
        public int hitExtraSt { get; protected set; }
        public List<int> sound { get; protected set; }
        public List<int> hitSound { get; protected set; }
        #endregion
    }

    /// <summary>
    /// Row of the skill_charge table: five integer columns. It does not check that min ≤ max or
    /// rangeMin ≤ rangeMax, so values load exactly as written.
    /// </summary>
    public class SkillChargeData : GameData<SkillChargeData>
    {
        public static readonly string fileName = "skill_charge";
        public override void SetData(KeyValuePair<int, Dictionary<string, string>> _item)
        {
            this.id = _item.Key;

            Dictionary<string, string> _data = _item.Value;
            if (_data.ContainsKey("min"))
            {
                string data = _data["min"];
                min = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("max"))
            {
                string data = _data["max"];
                max = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("rangeMin"))
            {
                string data = _data["rangeMin"];
                rangeMin = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("rangeMax"))
            {
                string data = _data["rangeMax"];
                rangeMax = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("rotateSpeed"))
            {
                string data = _data["rotateSpeed"];
                rotateSpeed = System.Convert.ToInt32(data);
            }
        }
        #region 属性
        /// <summary>
        /// Each of these defaults to 0 when its column is absent.
        /// </summary>
        public int min { get; protected set; }
        public int max { get; protected set; }
        public int rangeMin { get; protected set; }
        public int rangeMax { get; protected set; }
        public int rotateSpeed { get; protected set; }
        #endregion
    }

    /// <summary>
    /// Row of the weapon table, with integer columns plus two ',' separated integer lists.
    /// </summary>
    public class WeaponData : GameData<WeaponData>
    {
        public static readonly string fileName = "weapon";
        public override void SetData(KeyValuePair<int, Dictionary<string, string>> _item)
        {
            this.id = _item.Key;

            Dictionary<string, string> _data = _item.Value;
            if (_data.ContainsKey("equipID"))
            {
                string data = _data["equipID"];
                equipID = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("skills"))
            {
                string data = _data["skills"];
                // Parsed with ParseList and ',', so the list keeps the cell's order.
                skills = Utils.ConvertValueList<int>(Utils.ParseList(data, ','));
            }
            if (_data.ContainsKey("propList"))
            {
                string data = _data["propList"];
                // Same list parsing as skills; null when the column is absent.
                propList = Utils.ConvertValueList<int>(Utils.ParseList(data, ','));
            }
            if (_data.ContainsKey("clientDamageCheck"))
            {
                string data = _data["clientDamageCheck"];
                // Stored as a plain int from the cell.
                clientDamageCheck = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("rotateSpeed"))
            {
                string data = _data["rotateSpeed"];
                rotateSpeed = System.Convert.ToInt32(data);
            }
            if (_data.ContainsKey("auxiliaryLineType"))
            {
                string data = _data["auxiliaryLineType"];
                auxiliaryLineType = System.Convert.ToInt32(data);
            }
        }
        #region 属性
        public int equipID { get; protected set; }
        public List<int> skills { get; protected set; }
        public List<int> propList { get; protected set; }
        public int clientDamageCheck { get; protected set; }
        public int rotateSpeed { get; protected set; }
        /// <summary>
        /// Like the others, 0 when the column is missing.
        /// </summary>
        public int auxiliaryLineType { get; protected set; }
        #endregion
    }
}
