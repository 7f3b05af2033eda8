/*
 * Builds the outgoing start-frame request for one entity id. Decoding and handling are empty
 * because the client only sends this message.
 */
using System;
using System.Net.Sockets;
using Mango;
using UnityEngine;

namespace Mango.Net.RPC
{
	public class AOIStartFramePluto:Pluto
   {
	   public AOIStartFramePluto()
	   {
	   }

	   public byte[] Encode(UInt32 eid)
  	   {
		 // The message id comes first, then the id. The first m_unLen bytes of the base buffer are
		 // copied out as the packet, passed to EndPluto and returned.
		 Push(VUInt16.Instance.Encode(MSGIDType.BASEAPP_CLIENT_START_FRAME));
         Push(VUInt32.Instance.Encode(eid));
         byte[] data = new byte[m_unLen];
         Buffer.BlockCopy(m_szBuff, 0, data, 0, m_unLen);
         EndPluto(data);
		 return data;
       }
       protected override void DoDecode(byte[] data, ref int unLen)
       {
       }

       public override void HandleData()
       {
       }
       internal static Pluto Create()
       {
           return new AOIStartFramePluto();
       }
   }
}
