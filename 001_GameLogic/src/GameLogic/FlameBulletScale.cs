/*
 * Scales a flame bullet effect made of three named particle systems from a width and length in
 * centimetres rather than from scaleSize. SetWidthInCM and SetLengthInCM must be called before the
 * first enable, since Init runs once: it caches the systems, turns each size into a whole-number
 * stage, turns stages into multipliers, and applies them in DoParticleScale.
 */
#pragma warning disable 1591
using UnityEngine;
using System.Collections.Generic;

namespace GameLogic
{
    [ExecuteInEditMode]
    public class FlameBulletScale : FxScale
    {
        /// <summary>
        /// These are 550 cm and 40 cm after the setters' divide-by-100; sizes at or below these
        /// give stage 0.
        /// </summary>
        public const float START_LENGTH = 550 / 100.0f;
        public const float START_WIDTH = 40 / 100.0f;
       
        public const float LENGTH_SCALE_REDUCE_FACTOR = 0.15f;
        public const float LENGTH_SCALE_INCREASE_FACTOR = 0.176f;

        public float _width;
        public float _length;

        private float _startSpeedScaleRatio = 1;
        private float _emissionRateScaleRatio = 1;
        private float _startSizeScaleRatio = 1;
        private float _maxParticlesScaleRatio = 1;

        private float _lengthScaleRatio12 = 1;
        private float _startSizeScaleRatio12 = 1;

        public int _widthChangedStage;
        public int _lengthChangedStage;

        private readonly Dictionary<string, Transform> name2transform = new Dictionary<string, Transform>(); 
        private readonly Dictionary<string, ParticleSystem> name2ParticleSystems = new Dictionary<string, ParticleSystem>(); 
        protected override void Init ()
        {
            isInitialized = true;
            var parts = new List<string>()
            {
                "ParticleSystem_fire",
                "ParticleSystem_fire_1",
                "ParticleSystem_fire_2",
            };

            for (int i = 0; i < parts.Count; i++)
            {
                var part = parts[i];
                // A missing child makes FindChild return null and GetComponent throw, so all three
                // parts must exist under root.
                var next = transform.FindChild("root/" + part);
                var ps = next.GetComponent<ParticleSystem>();
                name2transform.Add(part, next);
                name2ParticleSystems.Add(part, ps);
            }

            SetUpParticlePartWithWidth();
            SetUpParticlePartWithLength();
            // The part-12 ratios read both stage fields, so the width and length setups above must
            // run first.
            SetUpParticlePart12WithLengthAndWidth();
            DoParticleScale();
        }

        public void SetWidthInCM(float width)
        {
            _width = width / 100;
        }

        public void SetLengthInCM(float length)
        {
            _length = length / 100;
        }

        private void SetUpParticlePartWithWidth()
        {
            // Width 90 cm gives (0.9 - 0.4) / 0.2 = 2.5, truncated to stage 2, so the start size
            // ratio is 1.6.
            var width_times = Mathf.Max(0, (_width - START_WIDTH) / 0.2f);
            _widthChangedStage = (int)width_times;
            _startSizeScaleRatio = 1 + _widthChangedStage * 0.3f;
        }

        private void SetUpParticlePartWithLength()
        {
            // Length 800 cm gives 2.5, truncated to stage 2, so speed, max particles and emission
            // rate all scale by 1.4.
            var length_times = Mathf.Max(0, (_length - START_LENGTH) / 1f);
            _lengthChangedStage = (int)length_times;
            _startSpeedScaleRatio = 1 + _lengthChangedStage * 0.2f;
            _maxParticlesScaleRatio = _startSpeedScaleRatio;
            _emissionRateScaleRatio = _startSpeedScaleRatio;
        }

        private void SetUpParticlePart12WithLengthAndWidth()
        {
            // Both ratios are shared by fire_1 and fire_2: with both stages at 2, the size ratio
            // is 1 + 0.176 * 2 = 1.352 and the length ratio is 0.824^2 * 1.15^2, about 0.898.
            _startSizeScaleRatio12 = 1 * (1 + LENGTH_SCALE_INCREASE_FACTOR * _widthChangedStage);
            _lengthScaleRatio12 = 1 * Mathf.Pow(1 - LENGTH_SCALE_INCREASE_FACTOR, _widthChangedStage) * Mathf.Pow(1 + LENGTH_SCALE_REDUCE_FACTOR, _lengthChangedStage);
        }

        protected override void DoParticleScale()
        {
            // Each original value is recorded in scaleNumList before it changes: four for this
            // system, then start size and length scale for each of the other two.
            var ps = name2ParticleSystems["ParticleSystem_fire"];
            var ss = ps.startSize;
            scaleNumList.Add(ss);

            var sp = ps.startSpeed;
            scaleNumList.Add(sp);

            var maxParticles = ps.maxParticles;
            scaleNumList.Add(maxParticles);

            var er = ps.emissionRate;
            scaleNumList.Add(er);

            ps.startSize = ss * _startSizeScaleRatio;
            ps.startSpeed = sp * _startSpeedScaleRatio;
            ps.maxParticles = (int)(maxParticles * _maxParticlesScaleRatio);
            ps.emissionRate = er * _emissionRateScaleRatio;

            var ps1 = name2ParticleSystems["ParticleSystem_fire_1"];
            var ss1 = ps1.startSize;
            scaleNumList.Add(ss1);

            // The cast gives null if the renderer is not a ParticleSystemRenderer, and lengthScale
            // only shows in stretched-billboard mode.
            var ps1r = ps1.gameObject.GetComponent<Renderer>() as ParticleSystemRenderer;
            var len1 = ps1r.lengthScale;
            scaleNumList.Add(len1);

            ps1.startSize = ss1 * _startSizeScaleRatio12;
            ps1r.lengthScale = len1 * _lengthScaleRatio12;

            var ps2 = name2ParticleSystems["ParticleSystem_fire_2"];
            var ss2 = ps2.startSize;
            scaleNumList.Add(ss2);

            var ps2r = ps2.gameObject.GetComponent<Renderer>() as ParticleSystemRenderer;
            var len2 = ps2r.lengthScale;
            scaleNumList.Add(len2);

            ps2.startSize = ss2 * _startSizeScaleRatio12;
            ps2r.lengthScale = len2 * _lengthScaleRatio12;
        }
    }
}
