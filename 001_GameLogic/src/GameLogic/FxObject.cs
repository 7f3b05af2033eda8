/*
 * Plain data carriers for effect playback. FxPlayArg bundles what a caller passes when asking for
 * an effect: where to attach it, callbacks, properties, scale and lifetime. FxObject holds the
 * state of one effect instance, from its loading status and data to its GameObject, timing and
 * scale.
 */
#pragma warning disable 1591
using UnityEngine;
using System.Collections.Generic;
using Mango;
using Mango.GameData;

namespace GameLogic
{
    public class FxPlayArg
    {
        /// <summary>
        /// FX播放时，要挂载的节点
        /// </summary>
        public Transform trans;

        /// <summary>
        /// 当trans==null时，必须指定骨骼路径
        /// 该路径将在trans作为根进行查找
        /// </summary>
        public string bone_path;

        /// <summary>
        /// 当FX完成加载时，要执行的过程
        /// 主要用于
        /// 1，多个特效同步暂停
        /// </summary>
        public System.Action<GameObject, int> actWhenLoad;


        /// <summary>
        /// 当FX被移除时，要执行的过程
        /// 主要用于
        /// 1，多个特效同步暂停
        /// </summary>
        public System.Action<GameObject, int> actWhenRemove;

        /// <summary>
        /// 动态属性与win属性类似
        /// 为避免因为内存问题，经常申请dictionary field
        /// FxPlayArg应该循环利用
        /// </summary>
        public Dictionary<string, float> propDic = null;

        /// <summary>
        /// Defaults to 1.0, the neutral value for a multiplier.
        /// </summary>
        public float scaleRatio = 1.0f;

        /// <summary>
        /// >=0:特效存在的时间（秒） -1:无限长
        /// </summary>
        public float durationInSec = -1;
    }

    public class FxObject
    {
        public InitFlag loadingStatus;
        public FXData fxData;
        public string fxResPath = null;
        public GameObject go = null;
        public int guid = 0;
        public int seqId = 0;

        public float startTime = 0;

        public float endTime = 0;

        /// <summary>
        /// 记录fx被延长的次数
        /// </summary>
        public int extendedCount = 0;

        /// <summary>
        /// Uses the same GameObject-and-int callback signature as FxPlayArg.actWhenRemove.
        /// </summary>
        public System.Action<GameObject, int> actWhenRemove = null;
        public Dictionary<string, float> propDic = null;

        //特效的放缩倍数
        public float scale = 1.0f;
    }
}
