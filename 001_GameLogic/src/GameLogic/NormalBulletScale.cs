/*
 * Scales a bullet effect both as a model and as particles. Init marks itself initialized,
 * multiplies the transform on all three axes, then scales the start size of every child
 * ParticleSystem, recording each original value in scaleNumList first.
 */
#pragma warning disable 1591
using UnityEngine;

namespace GameLogic
{
    [ExecuteInEditMode]
    public class NormalBulletScale : FxScale
    {
        protected override void Init ()
        {
            isInitialized = true;
            var local_scale = gameObject.transform.localScale;
            scaleNumList.Add(local_scale.x);
            scaleNumList.Add(local_scale.y);
            scaleNumList.Add(local_scale.z);

            // Unlike the base DoModelScale, z is scaled too, so scaleSize 2 turns (1, 1, 1) into
            // (2, 2, 2).
            var to_scale = new Vector3(local_scale.x*scaleSize, local_scale.y*scaleSize, local_scale.z* scaleSize);
            gameObject.transform.localScale = to_scale;

            particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>(true);
            DoParticleScale();
        }

        protected override void DoParticleScale()
        {
            for (int i = 0; i < particleSystems.Length; i++)
            {
                var ps = particleSystems[i];
                var ss = ps.startSize;
                scaleNumList.Add(ss);

                var change_ss = ss*scaleSize;
                ps.startSize = change_ss;
            }
        }
    }
}
