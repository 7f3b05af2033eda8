/*
 * Contract for player charge skills: bind an owner, start, update while charging, end, report a
 * drop position.
 */
using Mango.DataStructure;
using UnityEngine;
namespace GameLogic
{
    public interface IChargeBehavior
    {
        void Init(EntityPlayer entity);
        void StartCharge();
        void StartCharge(float3 initDropPos);
        void Charging();
        void EndCharge();
        Vector3 GetDropPosition();
    }
}
