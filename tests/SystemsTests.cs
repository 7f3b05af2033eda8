using System;
using DG.Tweening;
using GameLogic;
using Mango;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The systems around the game: tweens, sound, the effect pool, billboards and ping.
    /// </summary>
    public class SystemsTests
    {
        [Fact]
        public void TweenRunsOverFramesToItsEndThenCompletesOnce()
        {
            Transform t = new GameObject("TweenTarget").transform;
            int completed = 0;
            Tweener tw = TweenUtils.DOScale(t, Vector3.one, new Vector3(4, 4, 0), 0.2f);
            TweenUtils.SetComplete(TweenUtils.SetEase(tw, Ease.InQuad), () => completed++);

            EngineHost.RunFrame();
            Assert.True(TweenUtils.IsPlaying(tw));
            Assert.True(t.localScale.x >= 1f && t.localScale.x < 4f);
            TestEngine.RunUntil(() => completed > 0);
            EngineHost.RunFrame();

            Assert.Equal(new Vector3(4, 4, 0), t.localScale);
            Assert.Equal(1, completed);
            Assert.False(TweenUtils.IsPlaying(tw));
            UnityEngine.Object.Destroy(t.gameObject);
        }

        [Theory]
        [InlineData(Ease.Linear, 0.25f, 0.25f)]
        [InlineData(Ease.InQuad, 0.5f, 0.25f)]
        [InlineData(Ease.OutBack, 1f, 1f)]
        public void EaseCurvesMapProgress(Ease ease, float t, float expected)
        {
            Assert.Equal(expected, Tweener.Evaluate(ease, t), 3);
        }

        [Fact]
        public void SoundPlaysOnTheSourceAtTheEffectVolume()
        {
            AudioSource source = new GameObject("Speaker").AddComponent<AudioSource>();
            SoundSystem.SetVolume(0.5f);
            Singleton<SoundSystem>.Instance.Play((int)SoundID.COMMON_0012, source, false);
            SoundSystem.SetVolume(1f);

            Assert.True(source.isPlaying);
            Assert.Equal("Sound_12", source.clip.name);
            Assert.False(source.loop);
            Assert.Equal(0.5f, source.volume);
            UnityEngine.Object.Destroy(source.gameObject);
        }
    }
}
