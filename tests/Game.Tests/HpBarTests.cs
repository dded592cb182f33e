/*
 * Checks the enemy and tower health bars against a stepped game clock: a helper builds a bar with
 * its main and trailing bar transforms wired in, and each test sets a fraction and advances time.
 * The main bar's x scale takes the fraction at once while the trailing one eases down to it over
 * later frames. The enemy bar also shows itself on update and hides two seconds after its last
 * one; the tower bar stays shown.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HpBarTests : EngineTest
    {
        /// <summary>
        /// Builds the bar on an inactive object, so its startup waits until activation, and hands
        /// back the two transforms it scales through the out parameters.
        /// </summary>
        static T Bar<T>(out Transform progress, out Transform delay) where T : MonoBehaviour
        {
            var go = new GameObject("HpBar");
            go.SetActive(false);
            var bar = go.AddComponent<T>();
            progress = new GameObject("Progress").transform;
            delay = new GameObject("Delay").transform;
            AdventureScene.Set(bar, "_progressTrans", progress);
            AdventureScene.Set(bar, "_progressTransDelay", delay);
            return bar;
        }

        [Fact]
        public void EnemyHpBarShowsTrailsAndHidesAfterTwoSeconds()
        {
            Transform progress, delay;
            var bar = Bar<EnemyHpBar>(out progress, out delay);
            bar.UpdateProgress(0.4f);
            Assert.True(bar.gameObject.activeSelf);
            Assert.Equal(0.4f, progress.localScale.x);
            Engine.Step(1 / 60f);
            // One 1/60 s frame in, the trail has left full width but not yet reached 0.4.
            Assert.InRange(delay.localScale.x, 0.41f, 0.99f);
            Engine.Run(1f);
            Assert.Equal(0.4f, delay.localScale.x);
            Assert.True(bar.gameObject.activeSelf);
            // This second update restarts the hide countdown: the bar is still shown 1.9 s later
            // and hidden by 2.1 s.
            bar.UpdateProgress(0.2f);
            Engine.Run(1.9f);
            Assert.True(bar.gameObject.activeSelf);
            Engine.Run(0.2f);
            Assert.False(bar.gameObject.activeSelf);
        }

        [Fact]
        public void TowerHpbarTrailsAndStaysShown()
        {
            Transform progress, delay;
            var bar = Bar<TowerHpbar>(out progress, out delay);
            // Unlike the enemy bar, the tower bar is activated by the test itself before the
            // update.
            bar.gameObject.SetActive(true);
            bar.UpdateProgress(0.5f);
            Assert.Equal(0.5f, progress.localScale.x);
            Engine.Step(1 / 60f);
            Assert.InRange(delay.localScale.x, 0.51f, 0.99f);
            Engine.Run(3f);
            Assert.Equal(0.5f, delay.localScale.x);
            // Only x shrinks; the trail keeps its full height.
            Assert.Equal(1f, delay.localScale.y);
            Assert.True(bar.gameObject.activeSelf);
        }
    }
}
