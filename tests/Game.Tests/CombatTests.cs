using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CombatTests : EngineTest
    {
        readonly CombatScene scene;

        public CombatTests()
        {
            scene = new CombatScene();
        }

        /// <summary>Mini boss 1 with its melee and blink triggers, wave spawn point and wave.</summary>
        MiniBoss1Controller MiniBoss1Prefab()
        {
            var boss = CombatScene.BuildBoss<MiniBoss1Controller>(MiniBossType.MiniBoss1);
            boss.TriggerAttack1 = CombatScene.AttackTrigger(boss, 0, 1, new Vector2(2, 2));
            boss.TriggerAttack3 = CombatScene.AttackTrigger(boss, 2, 1, new Vector2(2, 2));
            boss.attack1WavePos = CombatScene.Child(boss.transform, "WavePos").transform;
            boss.attack1WavePos.localPosition = new Vector3(1, 0);
            var wave = CombatScene.Projectile<EnemyBullet>(0);
            wave.Speed = 8;
            scene.Effects.miniBoss1Wave = wave.gameObject;
            return boss;
        }

        [Fact]
        public void MiniBoss1FightHurtsThePlayerThenDiesAndIsRemoved()
        {
            var boss = scene.Spawn<MiniBoss1Controller>(MiniBoss1Prefab(), new Vector3(6, 0));
            GameController.NumberOfEnermyOfWave = 1;
            Assert.Equal(400, boss.MaxHP);
            Assert.Equal(400, boss.CurrentHp);
            boss.StartBoss(2f, 1f);

            // The appear sequence: 3 s idle, then the boss bar shows; nothing hurts the boss yet.
            Engine.Run(1);
            Assert.Equal("Idle", boss.AniControl.Ani.AnimationName);
            Assert.False(scene.GamePage.BossHp.activeSelf);
            Engine.Run(2.5f);
            Assert.True(GamePage.IsBossUpdate);
            Assert.True(scene.GamePage.BossHp.activeSelf);
            boss.HitDam(50, false);
            Assert.Equal(400, boss.CurrentHp);

            // Fighting: record each loss of the player's HP (melee 10, waves 12).
            var losses = new List<float>();
            float hp = scene.Player.PlayerHp;
            for (int i = 0; i < 60 * 40; i++)
            {
                Engine.Step(1f / 60);
                if (scene.Player.PlayerHp < hp)
                    losses.Add(hp - scene.Player.PlayerHp);
                hp = scene.Player.PlayerHp;
            }
            Assert.Contains(10f, losses);
            Assert.Contains(12f, losses);
            Assert.Equal(scene.Player.PlayerMaxHp - hp, Sum(losses));
            Assert.True(boss.IsLive);

            // Hit until dead: half health brings the third attack in; death knocks the boss down.
            while (boss.IsLive)
            {
                boss.HitDam(60, false);
                Engine.Step(1f / 60);
            }
            Assert.Equal(0, boss.CurrentHp);
            Assert.Equal("Knockdown", boss.AniControl.Ani.AnimationName);
            Assert.Equal(0, GameController.Score);

            Engine.Run(2.1f);
            Assert.Equal(100, GameController.Score);
            Assert.Equal(0, GameController.NumberOfEnermyOfWave);
            Assert.Equal(1, GameController.NumEnemiesKilled);
            Assert.False(GamePage.IsBossUpdate);
            Assert.False(scene.GamePage.BossHp.activeSelf);
            Assert.False(boss.gameObject.activeSelf);
            Assert.False(scene.Enemies.EnemySpawner.IsSpawned(boss.transform));
            Assert.Contains(scene.Sounds.BossDie.Clip, scene.Audio.PlayedClips);
        }

        static float Sum(List<float> values)
        {
            float sum = 0;
            foreach (var v in values) sum += v;
            return sum;
        }
    }
}
