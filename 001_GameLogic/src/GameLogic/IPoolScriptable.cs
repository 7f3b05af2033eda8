/*
 * Declares one Reset method that implementing types use for reinitialization.
 */
using UnityEngine;

namespace GameLogic
{
    public interface IPoolScriptable
    {
        //实体初始化
        void Reset();
    }
}
