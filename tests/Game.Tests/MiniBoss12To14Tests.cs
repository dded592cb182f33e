/*
 * Fights mini bosses 12, 13 and 14 on a stepped clock. Per-boss builders fill the placeholder
 * prefab's fields, swap attack clips for one-second clips raising the events the controllers
 * listen for, and spawn the boss. Each test pins the next draws of attack bags that live as static
 * fields on MiniBossController, so they are shared across bosses and tests and re-pinned where a
 * test relies on them. Pins always come before StartBoss; then time is run and the rockets,
 * spears, lasers and player health that result are checked.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MiniBoss12To14Tests : FightTest
    {
        /// <summary>Pins the next draw of a mini boss's shared attack bag (a random pick).</summary>
        static void Pin<T>(string bag, T value)
        {
            // Reads the private static bag, then its private items array, swaps the wanted value
            // into slot 0 and rewinds next to 0, so the contents stay the same and only their
            // order changes. For items {1, 2, 3}, pinning 2 leaves {2, 1, 3} with next at 0. The
            // value must be in the bag: IndexOf gives -1 otherwise and the index throws.
            var b = typeof(MiniBossController).GetField(bag, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var items = (T[])b.GetType().GetField("items", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(b);
            int i = Array.IndexOf(items, value);
            items[i] = items[0];
            items[0] = value;
            AdventureScene.Set(b, "next", 0);
        }

        /// <summary>Replaces the placeholder clip with a 1 s one raising the named event at time at.</summary>
        static void Clip(MiniBossController boss, string name, float at, string evt)
        {
            // Builds a Spine animation of the same name, one second long with a single event at
            // time at, and puts it in the old one's place; the name must already be among the
            // clips, or FindIndex's -1 makes the index throw.
            var data = boss.GetComponent<EnemyAnimation>().Ani.skeletonDataAsset.GetSkeletonData(false);
            data.Animations[data.Animations.FindIndex(a => a.Name == name)] = new Spine.Animation(name, 1, new Spine.Event(at, new Spine.EventData(evt)));
        }

        T[] Bullets<T>() where T : Component
        {
            // Keeps only objects the enemies' bullet pool reports as spawned, so a despawned
            // rocket or spear still present in the scene does not count.
            return Array.FindAll(UnityEngine.Object.FindObjectsOfType<T>(), b => scene.Enemies.BulletSpawner.IsSpawned(b.transform));
        }

        MiniBoss12Controller Boss12()
        {
            var boss = CombatScene.BuildBoss<MiniBoss12Controller>(MiniBossType.MiniBoss12);
            // The head gun sits half a unit ahead and one up; rockets start from it.
            boss.HeadGun = CombatScene.Child(boss.transform, "HeadGun").transform;
            boss.HeadGun.localPosition = new Vector3(0.5f, 1);
            Clip(boss, "Attack_01", 0.3f, "fire");
            AdventureScene.Set(scene.Enemies, "_miniBoss12BigRocket", CombatScene.Projectile<EnemyRocket>(0).transform);
            AdventureScene.Set(scene.Enemies, "_miniBoss12MiniRocket", CombatScene.Projectile<EnemyRocket>(0).transform);
            // The wave counts just this boss.
            GameController.NumberOfEnermyOfWave = 1;
            return scene.Spawn<MiniBoss12Controller>(boss, new Vector3(4, 0));
        }

        [Fact]
        public void MiniBoss12FiresARocketOnEachClipEventThenDiesAndIsRemoved()
        {
            var boss = Boss12();
            Assert.Equal(1500, boss.MaxHP);
            Pin("attack12", 2);
            Pin("idleMove", true);
            boss.StartBoss(0, 0);
            // Appear 3 s, idle 1 s, then Attack_01 twice: its event fires one rocket each time.
            Engine.Run(4.5f);
            var rocket = Assert.Single(Bullets<EnemyRocket>());
            // Each rocket carries 17, half of the Damage2 the two deal together.
            Assert.Equal(17, rocket.damage);
            Assert.Equal(2, rocket.Speed);
            Engine.Run(0.5f);
            Assert.Equal(2, Bullets<EnemyRocket>().Length);
            Assert.Equal(1000, scene.Player.PlayerHp);
            // Both home on the player: Damage2 in all.
            Engine.Run(2);
            Assert.Empty(Bullets<EnemyRocket>());
            // 1000 - 966 = 34, the two rockets' 17 each.
            Assert.Equal(966, scene.Player.PlayerHp);
            Assert.Contains(scene.Sounds.Enemy3Attack.Clip, scene.Audio.PlayedClips);
            DiesFromHits(boss, "Knockdown");
        }

        [Fact]
        public void MiniBoss12BelowHalfHealthFansFiveMiniRocketsSharingDamage3()
        {
            var boss = Boss12();
            Pin("idleMove", false);
            Pin("attack123", 3);
            boss.StartBoss(0, 0);
            Assert.True(RunUntil(() => boss.CanHitDam, 10));
            // 800 off a full 1500 leaves 700, under half of 1500 (750), which brings in the
            // five-rocket fan.
            boss.HitDam(800, false);
            // Idle 1 s, then the clip's event fans the rockets out from low to high, one unit a rocket.
            Assert.True(RunUntil(() => Bullets<EnemyRocket>().Length == 5, 10));
            var rockets = Bullets<EnemyRocket>();
            // Sorting by heading y lines the rockets up low to high, so rocket i should point
            // along (-1, i - 2.5) normalized: i = 0 gives about (-0.371, -0.928), i = 2 about
            // (-0.894, -0.447).
            Array.Sort(rockets, (a, b) => a.transform.right.y.CompareTo(b.transform.right.y));
            for (int i = 0; i < 5; i++)
            {
                var heading = new Vector3(-1, i - 2.5f).normalized;
                Assert.Equal(heading.x, rockets[i].transform.right.x, 3);
                Assert.Equal(heading.y, rockets[i].transform.right.y, 3);
                Assert.Equal(5, rockets[i].Speed);
            }
            // All home on the player: Damage3 in all.
            Engine.Run(2);
            Assert.Empty(Bullets<EnemyRocket>());
            // Damage3 of 37 split five ways is 7.4 a rocket, so the sum is compared to three
            // decimals rather than exactly.
            Assert.Equal(1000 - 37, scene.Player.PlayerHp, 3);
        }

        MiniBoss13Controller Boss13()
        {
            var boss = CombatScene.BuildBoss<MiniBoss13Controller>(MiniBossType.MiniBoss13);
            boss.GetComponent<MiniBossFly>().MoveSpeed = 4;
            // The controller tells its attacks apart by these event names, the same ones the
            // replaced clips raise below.
            AdventureScene.Set(boss, "atk1Event", "dash");
            AdventureScene.Set(boss, "atk2Event", "laser");
            AdventureScene.Set(boss, "atk3Event", "spears");
            Clip(boss, "Attack_01", 0.5f, "dash");
            Clip(boss, "Attack_02", 0.3f, "laser");
            Clip(boss, "Attack_03", 0.3f, "spears");
            AdventureScene.Set(boss, "weaponSpawnPos", CombatScene.Child(boss.transform, "WeaponPos").transform);
            var spear = CombatScene.Projectile<EnemySpear>(0);
            spear.Speed = 20;
            AdventureScene.Set(scene.Enemies, "_miniBoss13Weapond", spear.transform);
            GameController.NumberOfEnermyOfWave = 1;
            return scene.Spawn<MiniBoss13Controller>(boss, new Vector3(4, 3));
        }

        [Fact]
        public void MiniBoss13LaserTracksThePlayerAndDropsAStunningSpearThenTheBossDies()
        {
            var boss = Boss13();
            Pin("attack12", 2);
            boss.StartBoss(0, 0);
            Engine.Run(5);
            var laser = Clone("miniBoss13Laser");
            // The laser clone appears at (0, 10), above x 0.
            Assert.Equal(new Vector3(0, 10), laser.position);
            // Moving the player before the laser ends shows it tracking: the spear that follows
            // falls at the new x of -2.
            scene.Player.transform.position = new Vector3(-2, 0);
            Engine.Run(1.6f);
            Assert.False(scene.Effects.Spawner.IsSpawned(laser));
            var spear = Assert.Single(Bullets<EnemySpear>());
            Assert.Equal(-2, spear.transform.position.x, 3);
            Assert.Equal(1000, scene.Player.PlayerHp);
            Engine.Run(0.6f);
            // The spear costs 36 (1000 to 964) and turns the player off, a stun that is over a
            // second later.
            Assert.Equal(964, scene.Player.PlayerHp);
            Assert.False(scene.Player.enabled);
            Engine.Run(1);
            Assert.True(scene.Player.enabled);
            DiesFromHits(boss, "Knockdown");
        }

        [Fact]
        public void MiniBoss13HoldsItsSpearsThenLaunchesThemOneByOneAtThePlayer()
        {
            var boss = Boss13();
            boss.CurrentHp = 400;
            Pin("idleMove", false);
            Pin("attack123", 3);
            boss.StartBoss(0, 0);
            Engine.Run(4.4f);
            // By 4.4 s three spears hang disabled, held before launch; 2.3 s later exactly one has
            // been enabled and sent, and after 2.5 s more all are gone, each having cost 39.
            var held = Bullets<EnemySpear>();
            Assert.Equal(3, held.Length);
            Assert.All(held, s => Assert.False(s.enabled));
            Engine.Run(2.3f);
            Assert.Single(Array.FindAll(held, s => s.enabled));
            Engine.Run(2.5f);
            Assert.Empty(Bullets<EnemySpear>());
            Assert.Equal(1000 - 3 * 39, scene.Player.PlayerHp);
        }

        [Fact]
        public void MiniBoss14SlamsUnhurtThenDashesBehindThePlayerAndKnocksItDownThenDies()
        {
            var boss = CombatScene.BuildBoss<MiniBoss14Controller>(MiniBossType.MiniBoss14);
            // Fills the ranges, the slam event's name and the dash hit box the controller reads;
            // Attack_02 raises slam half way through its one second.
            AdventureScene.Set(boss, "attack2Range", 2f);
            AdventureScene.Set(boss, "attack3Range", 3f);
            AdventureScene.Set(boss, "snakeEvent", "slam");
            Clip(boss, "Attack_02", 0.5f, "slam");
            AdventureScene.Set(boss, "attack3Trigger", CombatScene.AttackTrigger(boss, 2, -1.5f, new Vector2(4, 2)));
            GameController.NumberOfEnermyOfWave = 1;
            boss = scene.Spawn<MiniBoss14Controller>(boss, new Vector3(3, 0));
            // Here the boss is spawned before pinning; the pins still come before StartBoss.
            Pin("attack12", 2);
            Pin("idleMove", false);
            Pin("attack123", 3);
            boss.StartBoss(0, 0);
            Engine.Run(3.1f);
            boss.HitDam(900, false);
            Assert.Equal(800, boss.CurrentHp);

            // Attack 2: walks into range and slams; it takes no hits and the slam shakes the camera.
            Assert.True(RunUntil(() => boss.AniControl.Ani.AnimationName == "Attack_02", 10));
            Assert.True(boss.transform.position.x <= 1.5f);
            boss.HitDam(100, false);
            Assert.Equal(800, boss.CurrentHp);
            Engine.Run(0.6f);
            // (0, 0, -10) is the camera at rest; any other value means the slam's shake is under
            // way.
            Assert.NotEqual(new Vector3(0, 0, -10), scene.Camera.position);

            // Below half: attack 3 dashes attack3Range past the player, and its trigger knocks it down.
            Assert.True(RunUntil(() => boss.AniControl.Ani.AnimationName == "Attack_03", 10));
            Engine.Run(0.6f);
            // With attack3Range 3 the boss ends between -3.5 and -3, on the far side of the player
            // from its start at x 3.
            Assert.InRange(boss.transform.position.x, -3.5f, -3f);
            // 41 is the dash hit's cost to the player.
            Assert.Equal(1000 - 41, scene.Player.PlayerHp);
            Assert.True(scene.Player.State.IsKnowndown);
            Assert.False(PlayerController.KnockdownToLeft);
            DiesFromHits(boss, "Idle");
        }
    }
}
