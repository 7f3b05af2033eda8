/*
 * Argument class with only an empty parameterless constructor and no other members.
 */
using Mango.GameData;
using UnityEngine;
using Mango;
using DG.Tweening;

namespace GameLogic
{
    public class FloatBloodArg
    {
        #region 属性相关

        public FloatBloodArg()
        {
        }

        #endregion
    }
}
