/*
 * Fights mini bosses 8 to 11 end to end on a stepped clock, then checks rules of their own,
 * including mini boss 11's children drawn from the enemy pool. Builders fill each placeholder
 * prefab's fields by name, add points, copies, hit boxes and projectile prefabs, and trim or hook
 * clip events so only the clips that matter raise them. Mini boss 11's tests first set up an
 * adventure controller whose chapter data gives enemy 11 its hover band. Tests run time until a
 * loss, a state or a clip shows, then check damage, wave counts and scores.
 */
using System;
using Spine.Unity;
using Spine.Unity.Modules;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Mini bosses 8 to 11 and mini boss 11's children: each fight end to end, then their own rules.</summary>
    public class MiniBoss8To11Tests : FightTest
    {
        /// <summary>Keeps the placeholder event only on the named clips (the others carry none).</summary>
        static void EventsOn(MiniBossController boss, params string[] clips)
        {
            // Clears, in place, the events of every clip not named; named clips keep theirs, and a
            // name matching no clip changes nothing.
            foreach (var clip in boss.GetComponent<EnemyAnimation>().Ani.skeletonDataAsset.GetSkeletonData(false).Animations)
                if (Array.IndexOf(clips, clip.Name) < 0)
                    clip.Events.Clear();
        }

        /// <summary>Sets the named fields (name, value, name, value...): the inspector's part.</summary>
        static void Fields(object target, params object[] values)
        {
            // Values come in name, value pairs; an odd count makes values[i + 1] run past the end
            // and throw.
            for (int i = 0; i < values.Length; i += 2)
                AdventureScene.Set(target, (string)values[i], values[i + 1]);
        }

        static Transform Point(Transform parent, string name, float x)
        {
            // A named child at local x with y 0, used for attack and spawn points.
            var t = CombatScene.Child(parent, name).transform;
            t.localPosition = new Vector3(x, 0);
            return t;
        }

        MiniBoss8Controller Boss8()
        {
            var boss = CombatScene.BuildBoss<MiniBoss8Controller>(MiniBossType.MiniBoss8, 0.5f, "ThrowStart", "ThrowEnd");
            EventsOn(boss, "ThrowStart");
            // The throw's start and end clips and a boomerang speed of 20 are set by name, with
            // attack points one unit ahead.
            Fields(boss, "boomerangSpeed", 20f, "startAtkAnim", "ThrowStart", "endAtkAnim", "ThrowEnd",
                "secondBoomerang", CombatScene.Child(boss.transform, "SecondBoomerang"), "atkPos", Point(boss.transform, "AtkPos", 1));
            // The copy is a second animated child sharing the boss's skeleton data, with its own
            // attack point one unit ahead.
            var copy = CombatScene.Child(boss.transform, "Copy").AddComponent<MiniBossAnimation>();
            copy.Ani = CombatScene.Child(copy.transform, "Skeleton").AddComponent<SkeletonAnimation>();
            copy.Ani.skeletonDataAsset = boss.GetComponent<EnemyAnimation>().Ani.skeletonDataAsset;
            Fields(boss, "myCopy", copy, "atkPosCopy", Point(copy.transform, "AtkPos", 1));
            var boomerang = CombatScene.Projectile<EnemyBullet>(0);
            // The boomerang prefab is kept from being disabled on touching something.
            boomerang.disableOnTrigger = false;
            AdventureScene.Set(scene.Enemies, "_miniBoss8Bullet", boomerang.transform);
            return boss;
        }

        MiniBoss9Controller Boss9()
        {
            var boss = CombatScene.BuildBoss<MiniBoss9Controller>(MiniBossType.MiniBoss9, 0.5f, "Jump", "ExplodeStart", "ExplodeEnd");
            Fields(boss, "attack", "Attack_01", "jump", "Jump", "explodeStart", "ExplodeStart", "explodeEnd", "ExplodeEnd");
            var blast = CombatScene.Projectile<EnemyBullet>(0);
            // A bullet with a 1.5 radius is the death effect, giving the self-destruct an area
            // that hits.
            blast.GetComponent<CircleCollider2D>().radius = 1.5f;
            AdventureScene.Set(boss, "dieEffect", blast.gameObject);
            boss.boomSpawnPos = Point(boss.transform, "BoomPos", 0);
            // Small and big bombs each get a plain EnemyBoom prefab.
            Fields(scene.Enemies, "_miniBoss9MiniBoom", CombatScene.Projectile<EnemyBoom>(0).transform,
                "_miniBoss9BigBoom", CombatScene.Projectile<EnemyBoom>(0).transform);
            return boss;
        }

        MiniBoss10Controller Boss10()
        {
            var boss = CombatScene.BuildBoss<MiniBoss10Controller>(MiniBossType.MiniBoss10, 0.5f, "JumpUp", "JumpDown");
            Fields(boss, "skeletonGhost", boss.gameObject.AddComponent<SkeletonGhost>(), "jumpUp", "JumpUp", "jumpDown", "JumpDown");
            // The returned hit box is not kept here; EventOpensHitBox looks it up later by the
            // child name Trigger0.
            CombatScene.AttackTrigger(boss, 0, 1, new Vector2(4, 2));
            return boss;
        }

        /// <summary>The art's part: each clip's event opens the hit box's window.</summary>
        static void EventOpensHitBox(MiniBossController boss)
        {
            var hitBox = boss.transform.Find("Trigger0").gameObject;
            // Any event from the boss's animation state turns the box on; this handler only ever
            // turns it on.
            boss.AniControl.Ani.state.Event += (entry, e) => hitBox.SetActive(true);
        }

        /// <summary>The adventure's chapter data gives enemy 11 (mini boss 11 and its children) a hover band 2 to 3 above it.</summary>
        static void HeightBand()
        {
            // Builds the adventure controller with one enemy setting plus the trigger box and
            // portal it is given, then activates the object so the controller starts with all of
            // them set.
            var adventure = CombatScene.Prefab("Adventure").AddComponent<AdventureModeController>();
            var data = ScriptableObject.CreateInstance<AdventureChapterData>();
            data.Settings = new[] { new AdventureChapterData.EnemySetting { enemyType = EnemyType.Enemy11, heightLimit = new Vector2(2, 3) } };
            Fields(adventure, "data", data, "boxTrigger", adventure.gameObject.AddComponent<ColliderTriggerEnter>(),
                "teleporter", CombatScene.Prefab("Portal", typeof(Teleporter)).GetComponent<Teleporter>());
            adventure.gameObject.SetActive(true);
        }

        static GameObject LoopHitBox(Enemy owner)
        {
            var box = CombatScene.Child(owner.transform, "LoopHitBox");
            // A 2 by 2 trigger box whose EnemyLoopCollisionTrigger reports to the owning enemy;
            // the boss and the child each get their own.
            box.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
            box.GetComponent<BoxCollider2D>().isTrigger = true;
            AdventureScene.Set(box.AddComponent<EnemyLoopCollisionTrigger>(), "Controller", owner);
            return box;
        }

        /// <summary>Mini boss 11 and, as the enemy pool's prefab, its child (the same art, smaller).</summary>
        MiniBoss11Controller Boss11()
        {
            var boss = CombatScene.BuildBoss<MiniBoss11Controller>(MiniBossType.MiniBoss11, 0.5f, "AttackLoop", "Fly");
            boss.GetComponent<MiniBossFly>().MoveSpeed = 6;
            Fields(boss, "attackLoop", "AttackLoop", "moveFly", "Fly", "attackLoopTrigger", LoopHitBox(boss));
            // The child prefab shares the boss's skeleton data but has its own animation
            // component, clips and loop hit box, and is stored as the enemy pool's prefab for mini
            // boss 11's children.
            var go = CombatScene.Prefab("MiniBoss11Child");
            var anim = go.AddComponent<MiniBossAnimation>();
            anim.Ani = CombatScene.Child(go.transform, "Skeleton").AddComponent<SkeletonAnimation>();
            anim.Ani.skeletonDataAsset = boss.GetComponent<EnemyAnimation>().Ani.skeletonDataAsset;
            var child = go.AddComponent<MiniBoss11ChildrenController>();
            child.EType = EnemyType.Enemy11;
            // Floating numbers for the child appear one unit above it, as the child test checks.
            child.HpbarPosition = Vector3.up;
            child.GetComponent<MiniBossFly>().MoveSpeed = 6;
            Fields(child, "miniBossAnimation", anim, "attackLoop", "AttackLoop", "moveFly", "Fly", "attackLoopTrigger", LoopHitBox(child));
            AdventureScene.Set(scene.Enemies, "_miniBoss11Children", go.transform);
            return boss;
        }

        [Fact]
        public void MiniBoss8ThrowsBoomerangsFromItselfAndAMirroredCopyThenDies()
        {
            var boss = Begin(Boss8(), 6, 0, 1100);
            var copy = boss.transform.Find("Copy");
            // copyX starts as NaN so the equality below fails if the copy is never seen active; on
            // each frame it is active, both x values are recorded.
            float copyX = float.NaN, bossX = 0;
            // Attack 1 and attack 2 both come within three draws of the bag.
            RunUntil(() =>
            {
                if (copy.gameObject.activeSelf) { copyX = copy.position.x; bossX = boss.transform.position.x; }
                return losses.Count >= 3;
            }, 20);
            // One boomerang hurts by Damage1; attack 2's two boomerangs reach the player together.
            Assert.Contains(24f, losses);
            Assert.Contains(48f, losses);
            // The copy stood mirrored across the player, and went back under the boss once its boomerang returned.
            Assert.Equal(Mathf.Clamp(-bossX, -9.5f, 9.5f), copyX, 3);
            // Once hidden again, the copy is parented back under the boss.
            RunUntil(() => !copy.gameObject.activeSelf, 3);
            Assert.Equal(boss.transform, copy.parent);
            DiesFromHits(boss);
        }

        [Fact]
        public void MiniBoss9LobsBombsAheadThenDies()
        {
            var boss = Begin(Boss9(), 3.5f, 0, 1200);
            HurtsThePlayer(26, 28);
            DiesFromHits(boss);
        }

        [Fact]
        public void MiniBoss9BelowHalfHealthBlowsItselfUpWithThePlayersWholeHealth()
        {
            var boss = Begin(Boss9(), 6, 0, 1200);
            boss.HitDam(700, false);
            // Attack 3 comes within five draws of the bag: the blast's damage is the player's HP, and
            // the boss leaves the wave as a kill, without the score of a defeat.
            RunUntil(() => !scene.Player.IsLive, 30);
            // Gone, counted as the wave's one kill with no score, and not reported as spawned by
            // the enemy pool.
            Assert.False(boss.gameObject.activeSelf);
            Assert.Equal(0, GameController.NumberOfEnermyOfWave);
            Assert.Equal(1, GameController.NumEnemiesKilled);
            Assert.Equal(0, GameController.Score);
            Assert.False(scene.Enemies.EnemySpawner.IsSpawned(boss.transform));
        }

        [Fact]
        public void MiniBoss10DashesStrikesAndCannotBeHitWhileDashingThenDies()
        {
            var boss = Begin(Boss10(), 6, 0, 1300);
            EventOpensHitBox(boss);
            var ghost = boss.GetComponent<SkeletonGhost>();
            bool dashed = false;
            // Attack 1 (the dash, with its ghost trail) comes within three draws of the bag.
            RunUntil(() =>
            {
                // While the ghost trail is on, the boss must not be hittable on any frame; the run
                // stops once the dash is over and the player has lost something.
                if (ghost.ghostingEnabled) { dashed = true; Assert.False(boss.CanHitDam); }
                return dashed && !ghost.ghostingEnabled && losses.Count > 0;
            }, 20);
            Assert.Contains(28f, losses);
            // Every loss is 28 or 30, and at least one of them is 28.
            Assert.All(losses, loss => Assert.Contains(loss, new[] { 28f, 30f }));
            Assert.True(boss.CanHitDam);
            DiesFromHits(boss);
        }

        [Fact]
        public void MiniBoss11SlamsOrSummonsBurningThePlayerPerSecondThenDies()
        {
            HeightBand();
            var boss = Begin(Boss11(), 6, 2.5f, 1400);
            RunUntil(() => losses.Count > 0, 15);
            // The loop hit box burns Damage1 (its own slam) or Damage2 (a child's) a second of contact.
            Assert.Contains(Math.Round(losses[0] * 60), new[] { 30.0, 32.0, 64.0 });
            DiesFromHits(boss);
        }

        [Fact]
        public void MiniBoss11ChildHoversSlamsBurnsShowsItsDamageAndGoesBackToThePool()
        {
            HeightBand();
            // The item manager's pool and HpUp prefab with a text child supply the floating damage
            // number checked below.
            var items = new GameObject("Items").AddComponent<ItemManager>();
            items.Spawner = items.gameObject.AddComponent<PathologicalGames.SpawnPool>();
            items.HpUp = CombatScene.Prefab("HpUp");
            CombatScene.Child(items.HpUp.transform, "Text").AddComponent<TMPro.TextMeshProUGUI>();
            // Called for its setup of the child prefab in the enemy pool; the boss it returns is
            // not used.
            Boss11();
            // The child alone makes up the wave, so its death takes the count to 0.
            GameController.NumberOfEnermyOfWave = 1;
            var child = scene.Enemies.SpawnMiniBoss11Children().GetComponent<MiniBoss11ChildrenController>();
            child.transform.position = new Vector3(6, 0);
            child.damage = 32;
            Assert.Equal(260, child.MaxHP);
            // It first rises into its hover band.
            Engine.Run(0.6f);
            // The band is 2 to 3, with 0.2 of slack either side.
            Assert.InRange(child.transform.position.y, 1.8f, 3.2f);
            var hitBox = child.transform.Find("LoopHitBox").gameObject;
            int dropping = 0;
            RunUntil(() =>
            {
                float y = child.transform.position.y;
                // Counts frames spent between the ground and the band's lower edge, so more than
                // one means the slam came down over several frames, not in one jump.
                if (y > 0.01f && y < 1.8f) dropping++;
                return losses.Count > 0;
            }, 10);
            // The slam drops over 15% of the attack clip, then the loop hit box burns Damage2 a second.
            Assert.True(dropping > 1);
            // The first loss is one frame's burn: 32 / 60 ≈ 0.533.
            Assert.Equal(32f / 60, losses[0], 3);
            RunUntil(() => !hitBox.activeSelf, 2);
            float burnt = 0;
            losses.ForEach(loss => burnt += loss);
            // Summed until the box closes, the burn comes to about 32, one second's worth, give or
            // take a frame or two.
            Assert.InRange(burnt, 31.9f, 33.1f);

            // With 260 HP, two hits of 100 leave 60 and the third kills it, taking it out of the
            // pool.
            child.HitDam(100);
            var number = Clone("HpUp");
            Assert.Equal("-100", number.GetComponentInChildren<TMPro.TextMeshProUGUI>().text);
            Assert.Equal(child.transform.position + Vector3.up, number.position);
            Assert.True(Clone("EnemyTakeHit").gameObject.activeSelf);
            child.HitDam(100);
            child.HitDam(100);
            Assert.False(child.gameObject.activeSelf || scene.Enemies.EnemySpawner.IsSpawned(child.transform));
            Assert.Equal(0, GameController.NumberOfEnermyOfWave);
            Assert.Equal(1, GameController.NumEnemiesKilled);
            Assert.Equal(0, GameController.Score);
        }
    }
}
