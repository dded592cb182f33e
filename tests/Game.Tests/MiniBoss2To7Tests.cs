/*
 * Fights mini bosses 2 to 7 end to end on a stepped clock, then checks rules that belong to one
 * boss each. Builders fill each boss's placeholder prefab with the children, hit boxes, projectile
 * prefabs and event names its controller reads; three of them rewrite every clip to raise an event
 * named after itself halfway through. Fight tests start a boss, let the attack bags choose its
 * moves and watch the player's recorded losses until it is beaten; rule tests drive hits,
 * positions or clips by hand.
 */
using System.Collections.Generic;
using Spine;
using Spine.Unity.Modules;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Mini bosses 2 to 7: each fight end to end, then the rules a boss has of its own.</summary>
    public class MiniBoss2To7Tests : FightTest
    {
        // ---- prefabs: placeholder art with the children the fields name ----

        MiniBoss2Controller Boss2()
        {
            // Three hit boxes, one per attack, sized 2 by 2, 4 by 2 and 3 by 2; the widest goes
            // with attack 2's dash.
            var boss = CombatScene.BuildBoss<MiniBoss2Controller>(MiniBossType.MiniBoss2);
            AdventureScene.Set(boss, "skeletonGhost", boss.gameObject.AddComponent<SkeletonGhost>());
            AdventureScene.Set(boss, "attack3EffectPos", CombatScene.Child(boss.transform, "EffectPos").transform);
            boss.attackEvent = CombatScene.AttackEvent;
            boss.TriggerAttack1 = CombatScene.AttackTrigger(boss, 0, 1, new Vector2(2, 2));
            boss.TriggerAttack2 = CombatScene.AttackTrigger(boss, 1, 0, new Vector2(4, 2));
            boss.TriggerAttack3 = CombatScene.AttackTrigger(boss, 2, 0, new Vector2(3, 2));
            return boss;
        }

        MiniBoss3Controller Boss3()
        {
            var boss = CombatScene.BuildBoss<MiniBoss3Controller>(MiniBossType.MiniBoss3);
            boss.skeletonAnimation = boss.GetComponent<EnemyAnimation>().Ani;
            var data = boss.skeletonAnimation.skeletonDataAsset.GetSkeletonData(false);
            // Adds a head bone and a transform constraint named adsd, built on the first bone, to
            // the placeholder skeleton data the controller reads.
            data.Bones.Add(new BoneData("head"));
            data.TransformConstraints.Add(new TransformConstraintData("adsd", data.Bones[0]));
            boss.HeadGun = CombatScene.Child(boss.transform, "HeadGun").transform;
            AdventureScene.Set(boss, "laser2", CombatScene.Child(boss.transform, "Laser2").AddComponent<LineRenderer>());
            AdventureScene.Set(boss, "laser3", CombatScene.Child(boss.transform, "Laser3").AddComponent<LineRenderer>());
            // Three bullet prefabs, numbered 1 to 3, all at speed 10.
            for (int i = 1; i <= 3; i++)
                AdventureScene.Set(scene.Enemies, "_miniBoss3Bullet" + i, Bullet(10).transform);
            return boss;
        }

        MiniBoss4Controller Boss4()
        {
            var boss = CombatScene.BuildBoss<MiniBoss4Controller>(MiniBossType.MiniBoss4);
            boss.skeletonAnimation = boss.GetComponent<EnemyAnimation>().Ani;
            boss.GetComponent<MiniBossFly>().MoveSpeed = 2;
            // The gun's right points back from where it fires (see LockAttackDirection).
            boss.HeadGun = CombatScene.Child(boss.transform, "HeadGun").transform;
            boss.HeadGun.localEulerAngles = new Vector3(0, 0, 180);
            for (int i = 1; i <= 3; i++)
                AdventureScene.Set(boss, "laser" + i, CombatScene.Child(boss.transform, "Laser" + i).AddComponent<LineRenderer>());
            return boss;
        }

        MiniBoss5Controller Boss5()
        {
            var boss = CombatScene.BuildBoss<MiniBoss5Controller>(MiniBossType.MiniBoss5);
            EventPerClip(boss);
            AdventureScene.Set(boss, "atk1Event", "Attack_01");
            AdventureScene.Set(boss, "atk3Event", "Attack_03");
            // Attack 1 and attack 3 share one hit box shape, 4 by 2 set 2.5 ahead of the boss.
            AdventureScene.Set(boss, "atk1Trigger", CombatScene.AttackTrigger(boss, 0, 2.5f, new Vector2(4, 2)));
            AdventureScene.Set(boss, "atk3Trigger", CombatScene.AttackTrigger(boss, 2, 2.5f, new Vector2(4, 2)));
            boss.attack2SpawnPos = boss.attack3SpawnPos = CombatScene.Child(boss.transform, "SpawnPos").transform;
            // Both spawn points are the same child, one unit ahead of the boss.
            boss.attack3SpawnPos.localPosition = new Vector3(1, 0);
            scene.Effects.miniBoss5Tornado = Bullet(6).gameObject;
            var line = Bullet(0);
            // The bump line has no speed, a 0.75 radius and lives 0.4 s, so it only reaches what
            // stands near where it appears.
            line.GetComponent<CircleCollider2D>().radius = 0.75f;
            AdventureScene.Set(line, "liveTime", 0.4f);
            AdventureScene.Set(scene.Enemies, "_miniBoss5BumpLine", line.transform);
            return boss;
        }

        MiniBoss6Controller Boss6()
        {
            var boss = CombatScene.BuildBoss<MiniBoss6Controller>(MiniBossType.MiniBoss6, 1f, "JumpIn", "JumpOut");
            EventPerClip(boss);
            AdventureScene.Set(boss, "skeletonGhost", boss.gameObject.AddComponent<SkeletonGhost>());
            AdventureScene.Set(boss, "jumpIn", "JumpIn");
            AdventureScene.Set(boss, "jumpOut", "JumpOut");
            for (int i = 1; i <= 3; i++)
                AdventureScene.Set(boss, "atk" + i + "Event", "Attack_0" + i);
            AdventureScene.Set(boss, "shield", CombatScene.Child(boss.transform, "Shield"));
            boss.TriggerAttack1 = CombatScene.AttackTrigger(boss, 0, 1, new Vector2(2, 2));
            boss.TriggerAttack3 = CombatScene.AttackTrigger(boss, 2, 0, new Vector2(2, 2));
            // The summoned enemy (spawnEnemyType Enemy1, index 0 of the enemy prefabs).
            scene.Enemies.Enemies = new List<Transform> { CombatScene.Prefab("Enemy1", typeof(Enemy)).transform };
            return boss;
        }

        MiniBoss7Controller Boss7()
        {
            var boss = CombatScene.BuildBoss<MiniBoss7Controller>(MiniBossType.MiniBoss7);
            EventPerClip(boss);
            for (int i = 1; i <= 3; i++)
                AdventureScene.Set(boss, "atk" + i + "Event", "Attack_0" + i);
            boss.TriggerAttack1 = CombatScene.AttackTrigger(boss, 0, 1, new Vector2(2, 2));
            boss.TriggerAttack2 = CombatScene.AttackTrigger(boss, 1, 1, new Vector2(2, 2));
            boss.attack2SpawnPos = boss.attack3SpawnPos = CombatScene.Child(boss.transform, "SpawnPos").transform;
            // The wave effect field named for mini boss 1 is filled with a bullet of speed 8 for
            // this boss.
            scene.Effects.miniBoss1Wave = Bullet(8).gameObject;
            return boss;
        }

        static EnemyBullet Bullet(float speed)
        {
            var bullet = CombatScene.Projectile<EnemyBullet>(0);
            bullet.Speed = speed;
            return bullet;
        }

        /// <summary>For the bosses that tell events by name: each clip's event is named after the clip.</summary>
        static void EventPerClip(MiniBossController boss)
        {
            // Each clip becomes one of the same name and length whose single event sits at half
            // its duration: a 1 s Attack_01 raises Attack_01 at 0.5 s. Any events the clip had are
            // dropped.
            var clips = boss.GetComponent<EnemyAnimation>().Ani.skeletonDataAsset.GetSkeletonData(false).Animations;
            for (int i = 0; i < clips.Count; i++)
                clips[i] = new Spine.Animation(clips[i].Name, clips[i].Duration, new Spine.Event(clips[i].Duration / 2, new EventData(clips[i].Name)));
        }

        [Fact]
        public void MiniBoss2FightHurtsThePlayerThenDies()
        {
            var boss = Begin(Boss2(), 6, 0, 500);
            HurtsThePlayer(12, 14);
            // The dash (Damage2) knocks the player down.
            RunUntil(() => losses.Contains(14), 20);
            Assert.True(scene.Player.State.IsKnowndown);
            DiesFromHits(boss);
            // Knockdown is the clip left playing once the boss has died.
            Assert.Equal("Knockdown", boss.AniControl.Ani.AnimationName);
        }

        [Fact]
        public void MiniBoss3FightHurtsThePlayerThenDies()
        {
            var boss = Begin(Boss3(), 6, 0, 600);
            HurtsThePlayer(14, 16);
            // Attack 1 is a volley of two bullets from the head gun, Damage1 each.
            RunUntil(() => losses.FindAll(l => l == 14).Count == 2, 20);
            // RunUntil's result is not checked here, so this count is what fails the test if the
            // second bullet never lands.
            Assert.Equal(2, losses.FindAll(l => l == 14).Count);
            DiesFromHits(boss);
        }

        [Fact]
        public void MiniBoss4FightHurtsThePlayerThenDies()
        {
            var boss = Begin(Boss4(), 6, 3, 700);
            RunUntil(() => losses.Count > 0, 20);
            // Attack 1's laser hits once for Damage3; the sweep burns Damage2 a second.
            Assert.True(losses[0] == 21 || losses[0] < 18 * 0.1f, losses[0].ToString());
            DiesFromHits(boss);
        }

        [Fact]
        public void MiniBoss5FightHurtsThePlayerThenDies()
        {
            var boss = Begin(Boss5(), 6, 0, 800);
            HurtsThePlayer(18, 20);
            DiesFromHits(boss);
        }

        [Fact]
        public void MiniBoss6FightHurtsThePlayerSummonsHelpersThenDies()
        {
            var boss = Begin(Boss6(), 6, 0, 900);
            // Attack 1 (teleport and strike) and attack 2 (two helpers join the wave) both come
            // within three draws of the bag. The jump out and in are seen; the boss is hidden between.
            var render = boss.AniControl.Ani.GetComponent<MeshRenderer>();
            string clip = null;
            bool jumpsShown = true, hidden = false;
            RunUntil(() =>
            {
                // On each change of clip the new name is stored; when it starts with Jump the
                // renderer must be on in that first frame, while any frame with it off marks the
                // boss as hidden.
                if (clip != boss.AniControl.Ani.AnimationName && (clip = boss.AniControl.Ani.AnimationName).StartsWith("Jump"))
                    jumpsShown &= render.enabled;
                hidden |= !render.enabled;
                // Three in the wave means the boss plus its two helpers.
                return losses.Count > 0 && GameController.NumberOfEnermyOfWave == 3;
            }, 30);
            Assert.Equal(20, losses[0]);
            Assert.True(jumpsShown && hidden);
            Assert.Equal(3, GameController.NumberOfEnermyOfWave);
            DiesFromHits(boss);
            // The helpers are Enemy1s from the enemy pool; the wave ends when they die too.
            var helpers = UnityEngine.Object.FindObjectsOfType<Enemy>();
            Assert.Equal(2, helpers.Length);
            // After the boss's death only the helpers remain in the count; killing each brings it
            // down to 0.
            foreach (var helper in helpers)
            {
                Assert.Equal(EnemyType.Enemy1, helper.EType);
                Assert.True(scene.Enemies.EnemySpawner.IsSpawned(helper.transform));
                Assert.InRange(helper.transform.position.x, -9, 9);
                helper.KillEnemy();
            }
            Assert.Equal(0, GameController.NumberOfEnermyOfWave);
        }

        [Fact]
        public void MiniBoss7FightHurtsThePlayerThenDies()
        {
            var boss = Begin(Boss7(), 6, 0, 1000);
            HurtsThePlayer(22, 24);
            DiesFromHits(boss);
        }

        [Fact]
        public void MiniBoss2BlocksHitsFromBehindAndShovesThePlayerOff()
        {
            var boss = Begin(Boss2(), 3, 0, 500);
            // This first hit lands, taking 50.
            boss.HitDam(50, true);
            Assert.Equal(450, boss.CurrentHp);

            // With the player at x 5, to the boss's right, facing left mid attack, the same hit is
            // blocked: HP stays 450, the player loses nothing, its attack is cancelled and it
            // takes a hit instead.
            scene.Player.transform.position = new Vector3(5, 0);
            scene.Player.IsFacingLeft = true;
            scene.Player.State.IsAttacking = true;
            boss.HitDam(50, true);
            Assert.Equal(450, boss.CurrentHp);
            Assert.Equal(scene.Player.PlayerMaxHp, scene.Player.PlayerHp);
            Assert.False(scene.Player.State.IsAttacking);
            Assert.True(scene.Player.State.IsTakeHit);
            // The shove is 200 scaled by the fixed step: with a step of 0.02 that is a velocity of
            // 4 along x.
            Assert.Equal(new Vector2(200 * Time.fixedDeltaTime, 0), scene.Player.Rigid.velocity);
        }

        [Fact]
        public void MiniBoss3BacksAwayOnlyAfterTakingAHit()
        {
            var boss = Begin(Boss3(), 6, 0, 600);
            RunUntil(() => boss.AniControl.Ani.AnimationName.StartsWith("Attack"), 10);
            RunUntil(() => boss.AniControl.Ani.AnimationName == "Idle", 5);
            // A whole attack with no hit taken leaves the boss at its start of x 6.
            Engine.Run(1);
            Assert.Equal(6, boss.transform.position.x);

            RunUntil(() => boss.AniControl.Ani.AnimationName.StartsWith("Attack"), 10);
            // Hit during the next attack, it moves back past x 8 within 3 s.
            boss.HitDam(60, false);
            RunUntil(() => boss.transform.position.x > 8, 3);
            Assert.True(boss.transform.position.x > 8);
        }

        [Fact]
        public void MiniBoss5SlamSendsARowOfBumpLinesHittingHarderFartherOut()
        {
            var boss = scene.Spawn<MiniBoss5Controller>(Boss5(), new Vector3(6.5f, 0));
            // One step, then UpdateFacing, so the boss faces the player before the clip is set by
            // hand.
            Engine.Step(1f / 60);
            boss.UpdateFacing();
            // Attack_03 played as the animator would: its event opens the trigger, shakes the
            // camera and starts the row (lines at 5.5, 4, 2.5, 1 and -0.5, 0.5 s apart).
            boss.AniControl.Ani.AnimationName = "Attack_03";
            Engine.Run(0.6f);
            Assert.NotEqual(new Vector3(0, 0, -10), scene.Camera.position);
            // A condition that never holds makes RunUntil just run the full 2.5 s.
            RunUntil(() => false, 2.5f);
            // Only the fourth and fifth lines register, for 4 and 5 times Damage3: the damage
            // grows with each line's place in the row.
            Assert.Equal(new[] { 4 * boss.Damage3, 5 * boss.Damage3 }, losses);
            // Back at (0, 0, -10): the shake has ended.
            Assert.Equal(new Vector3(0, 0, -10), scene.Camera.position);
        }
    }
}
