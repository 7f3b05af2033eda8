/*
 * Base component that scales an effect once, when it is first enabled, in play mode or in the
 * editor through ExecuteInEditMode. OnEnable calls the virtual Init only while isInitialized is
 * false. Init gathers every child ParticleSystem, including inactive ones, and scales their start
 * size if any are found; otherwise it scales the transform. Subclasses override Init and set
 * isInitialized themselves.
 */
#pragma warning disable 1591
using UnityEngine;
using System.Collections.Generic;
using Mango;

namespace GameLogic
{
    [ExecuteInEditMode]
    public class FxScale : MonoBehaviour
    {
        protected bool isInitialized = false;
        protected bool isParticle = false;
        protected ParticleSystem[] particleSystems;

        public float scaleSize = 1.0f;
        /// <summary>
        /// Holds the pre-scale values in the order each scaling step read them.
        /// </summary>
        protected List<float> scaleNumList = new List<float>();

        private void OnEnable()
        {
            if (!isInitialized)
            {
                Init();
            }
        }

        protected virtual void Init()
        {
            isInitialized = true;
            particleSystems = gameObject.GetComponentsInChildren<ParticleSystem>(true);
            isParticle = !particleSystems.IsNullOrEmpty();
            if (isParticle)
            {               
                DoParticleScale();
            }
            else
            {
                DoModelScale();
            }
        }

        protected virtual void DoModelScale()
        {
            var local_scale = gameObject.transform.localScale;
            scaleNumList.Add(local_scale.x);
            scaleNumList.Add(local_scale.y);
            scaleNumList.Add(local_scale.z);

            // Only x and y are multiplied and z keeps its value, so scaleSize 2 turns (1, 1, 1)
            // into (2, 2, 1).
            var to_scale = new Vector3(local_scale.x * scaleSize, local_scale.y * scaleSize, local_scale.z);
            gameObject.transform.localScale = to_scale;
        }

        protected virtual void DoParticleScale()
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
