/*
 * A placeholder message whose decode and handle do nothing. Create returns one shared instance
 * instead of allocating per message.
 */
using Mango;

namespace Mango.Net.RPC
{
    class NotImplementedPluto : Pluto
    {
        public NotImplementedPluto()
        {

        }

        /// <summary>
        /// Every call to Create returns this same object.
        /// </summary>
        private static readonly NotImplementedPluto m_instance = new NotImplementedPluto();

        protected override void DoDecode(byte[] data, ref int unLen)
        {
        }

        public override void HandleData()
        {
        }

        internal static Pluto Create()
        {
            return m_instance;
        }
    }
}
