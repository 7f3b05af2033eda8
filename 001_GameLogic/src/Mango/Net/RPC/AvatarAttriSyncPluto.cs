/*
 * Decodes a property sync for the local player and raises it as one AvatarAttriSync event. The
 * payload is pairs of a 16-bit index and a value, resolved against the "Player" entity definition.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using Mango;
using UnityEngine;

namespace Mango.Net.RPC
{
   public class AvatarAttriSyncPluto : Pluto
   {
	   public AvatarAttriSyncPluto()
       {
       }
       protected override void DoDecode(byte[] data, ref int unLen)
       {
           AttachedInfo info = new AttachedInfo();
           info.props = new List<EntityPropertyValue>();
           // If the "Player" definition is missing, nothing is read and the event carries an empty
           // property list.
           EntityDef entity = DefParser.Instance.GetEntityByName("Player");
           if (entity != null)
           {
               // Each value's byte length comes from its property's VType, so the index must
               // resolve to a definition before its value can be read.
               while (unLen < data.Length)
               {
                   object index = VUInt16.Instance.Decode(data, ref unLen);
                   EntityDefProperty prop;
                   if (entity.Properties.TryGetValue((ushort)index, out prop))
                   {
                       info.props.Add(new EntityPropertyValue(prop, prop.VType.Decode(data, ref unLen)));
                   }
                   else
                   {
                       LoggerHelper.Error("unknown index:" + index);
                   }
               }
           }
           this.Arguments = new object[]{ info};
       }

       public override void HandleData()
       {
           // This reads Arguments[0] as set by DoDecode, so it must run after decoding.
           EventDispatcher.TriggerEvent(Events.PlutoEvents.AvatarAttriSync, Arguments[0] as AttachedInfo);
       }

       internal static Pluto Create()
       {
           return new AvatarAttriSyncPluto();
       }
   }
}
