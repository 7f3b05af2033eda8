/*
 * Each pool registers itself with PoolManager under its runtime type name when it is constructed,
 * and unregisters in DestroyAll. The generic base creates one T lazily on the first read of
 * Instance.
 */
using Mango;

namespace GameLogic
{
    public class PoolBase : IPool
    {
        protected PoolBase()
        {
            Initialize();
        }

        /// <summary>
        /// This is called from the base constructor, so an override runs before the derived
        /// constructor's own body.
        /// </summary>
        public virtual void Initialize()
        {
            Singleton<PoolManager>.Instance.Register(this);
        }

        public virtual void Destroy()
        {

        }

        public virtual void DestroyAll()
        {
            Singleton<PoolManager>.Instance.UnRegister(this);
        }
    }

    public abstract class PoolBase<T> : PoolBase where T : PoolBase, new()
    {
        private static T _instance;

        protected PoolBase()
        {

        }

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    // Creating T runs the PoolBase constructor and registers the pool, so
                    // PoolManager.Init must already have run.
                    _instance = new T();
                }
                return _instance;
            }
        }
    }
}
