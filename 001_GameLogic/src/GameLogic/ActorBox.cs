/*
 * Box actor component; its empty Start override replaces the base Start.
 */
using Mango;
using UnityEngine;

namespace GameLogic
{
    public class ActorBox : ActorBase<EntityBox>
    {
        protected override void Start()
        { }
    }
}
