/*
 * Gives each UI component type one static Instance, registered in Start. The first object of type
 * T to start becomes Instance; any later one only logs an error and is ignored. Instance stays
 * null until that Start runs.
 */
using UnityEngine;
using RalvaTix.UI;

namespace RalvaTix.UI
{
    /// <summary>
    /// BaseUI<T>
    /// </summary>
    public class BaseUI<T> : MonoBehaviour where T : class
    {
        protected BaseUI()
        {
        }

        private static T _instance;
        public static T Instance
        {
            get
            {
                return _instance;
            }
            private set
            {
                if (_instance == null)
                {
                    _instance = value;
                }
                else
                {
                    Debug.LogError(string.Format("UI类型 {0} 是单例类，不能存在多个", typeof(T)));
                }
            }
        }

        /// <summary>
        /// Subclasses that override Start must call base.Start, or Instance is never set.
        /// </summary>
        protected virtual void Start()
        {
            Instance = this as T;
        }
    }
}
