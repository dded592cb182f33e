/*
 * Checks game scripts that sit on third-party packages (Spine skeletons, ProCamera2D boundaries, a
 * Super Tilemap Editor tilemap and PathologicalGames spawn pools). Each test builds its objects by
 * hand and wires the fields a scene would set. It then drives frames with Engine.Step or
 * Engine.Run, or flips activation, so the scripts' own lifecycle code runs. Hidden fields are
 * written by name through AdventureScene.Set, and the assertions look only at visible results such
 * as colors, bone positions, boundaries and spawn state.
 */
using System.Collections.Generic;
using Com.LuisPedroFonseca.ProCamera2D;
using CreativeSpore.SuperTilemapEditor;
using PathologicalGames;
using Spine;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The scripts that rest on the package stand-ins.</summary>
    public class PackageScriptTests : EngineTest
    {
        /// <summary>
        /// After the first step the color is not yet red; only after the second is the renderer's
        /// material red. The material assigned at setup keeps its color, so the script must have
        /// given the renderer a material of its own.
        /// </summary>
        [Fact]
        public void ChangeColorTurnsItsOwnMaterialRedOneFrameAfterStart()
        {
            var shared = new Material(Shader.Find("Standard"));
            var go = new GameObject("skin");
            var render = go.AddComponent<MeshRenderer>();
            render.sharedMaterial = shared;
            go.AddComponent<ChangeColor>()._render = render;

            Engine.Step(1 / 60f);
            Assert.NotEqual(Color.red, render.sharedMaterial.color);
            Engine.Step(1 / 60f);
            Assert.Equal(Color.red, render.sharedMaterial.color);
            Assert.NotEqual(Color.red, shared.color);
        }

        /// <summary>
        /// A single bone at (1, 2) is the target of the "bone3" transform constraint. With
        /// LeftArrow held for two steps its x goes from 1 to 1.2. Holding RightArrow as well keeps
        /// it at 1.2, and RightArrow alone for one step brings it to 1.1 with y untouched.
        /// </summary>
        [Fact]
        public void TestLaserAnimMovesTheBone3TargetWithTheArrowKeys()
        {
            var data = new SkeletonData();
            var target = new BoneData("laser_target", 1, 2);
            data.Bones.Add(target);
            data.TransformConstraints.Add(new TransformConstraintData("bone3", target));
            var asset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            asset.SetData(data);
            var go = new GameObject("laser");
            var ani = go.AddComponent<SkeletonAnimation>();
            ani.skeletonDataAsset = asset;
            go.AddComponent<TestLaserAnim>().Ani = ani;

            Input.SetKey(KeyCode.LeftArrow, true);
            Engine.Step(1 / 60f);
            Engine.Step(1 / 60f);
            var bone = ani.Skeleton.FindTransformConstraint("bone3").Target;
            Assert.Equal(1.2f, bone.GetLocalPosition().x, 4);
            Input.SetKey(KeyCode.RightArrow, true);
            Engine.Step(1 / 60f);
            Assert.Equal(1.2f, bone.GetLocalPosition().x, 4);
            Input.SetKey(KeyCode.LeftArrow, false);
            Engine.Step(1 / 60f);
            Assert.Equal(new Vector2(1.1f, 2), bone.GetLocalPosition());
        }

        /// <summary>
        /// Activating the zone is what runs the script here, with no frame stepped. The zone's
        /// child must be named Ground, and a tilemap spanning grid columns -2 to 7 is expected to
        /// give a right boundary of 6.4.
        /// </summary>
        [Fact]
        public void UpdateBoundsSizeSetsTheRightEdgeFromTheGroundTilemap()
        {
            var zone = CombatScene.Prefab("zone");
            var ground = new GameObject("Ground");
            ground.transform.SetParent(zone.transform);
            var map = ground.AddComponent<STETilemap>();
            map.MinGridX = -2;
            map.MaxGridX = 7;
            var bounds = zone.AddComponent<ProCamera2DTriggerBoundaries>();
            zone.AddComponent<UpdateBoundsSize>();

            zone.SetActive(true);
            Assert.Equal(6.4f, bounds.RightBoundary, 4);
        }

        /// <summary>
        /// LiveTime is set on the prefab's component before spawning, so the spawned instance
        /// carries 0.5 s. At 0.45 s it is still spawned, and at 0.55 s it has been despawned and
        /// deactivated. When the same instance is spawned again, the 0.5 s count restarts from its
        /// re-enabling.
        /// </summary>
        [Fact]
        public void AutoDestroyObjDespawnsOnceItsLiveTimeHasPassedSinceEnabled()
        {
            var pool = new GameObject("pool").AddComponent<SpawnPool>();
            var prefab = CombatScene.Prefab("effect");
            var auto = prefab.AddComponent<AutoDestroyObj>();
            auto.Spawner = pool;
            AdventureScene.Set(auto, "LiveTime", 0.5f);

            var effect = pool.Spawn(prefab);
            Engine.Run(0.45f);
            Assert.True(pool.IsSpawned(effect));
            Engine.Run(0.1f);
            Assert.False(pool.IsSpawned(effect));
            Assert.False(effect.gameObject.activeSelf);

            Engine.Run(1f);
            Assert.Same(effect, pool.Spawn(prefab)); // reused, with a fresh lifetime
            Engine.Run(0.45f);
            Assert.True(effect.gameObject.activeSelf);
            Engine.Run(0.1f);
            Assert.False(effect.gameObject.activeSelf);
        }

        /// <summary>
        /// The manager object carries two SpawnPool components, and the test expects enemies and
        /// bosses in EnemySpawner and the bullet in BulletSpawner. One step runs after activation
        /// before anything goes through EnemyManager.Instance.
        /// </summary>
        [Fact]
        public void EnemyManagerSpawnsFromItsTwoPoolsAndDespawnsEachPool()
        {
            var enemy = CombatScene.Prefab("enemy").transform;
            var boss = CombatScene.Prefab("boss").transform;
            var bullet = CombatScene.Prefab("bullet").transform;
            var go = CombatScene.Prefab("EnemyManager");
            go.AddComponent<SpawnPool>();
            go.AddComponent<SpawnPool>();
            var manager = go.AddComponent<EnemyManager>();
            manager.Enemies = new List<Transform> { enemy };
            manager.Boss = new List<Transform> { boss };
            AdventureScene.Set(manager, "_enemy3Bullet", bullet);
            go.SetActive(true);
            Engine.Step(1 / 60f);

            var e = EnemyManager.Instance.SpawnEnemy(0);
            var b = EnemyManager.Instance.SpawnBoss(0);
            var shot = EnemyManager.Instance.SpawnBullet3();
            Assert.NotSame(enemy, e);
            Assert.True(manager.EnemySpawner.IsSpawned(e) && manager.EnemySpawner.IsSpawned(b) && manager.BulletSpawner.IsSpawned(shot));
            Assert.True(e.gameObject.activeSelf && b.gameObject.activeSelf && shot.gameObject.activeSelf);

            // DespawnAllEnemies deactivates both the enemy and the boss but leaves the bullet,
            // which only DespawnAllBullets removes.
            manager.DespawnAllEnemies();
            Assert.False(e.gameObject.activeSelf || b.gameObject.activeSelf);
            Assert.True(shot.gameObject.activeSelf);
            manager.DespawnAllBullets();
            Assert.False(shot.gameObject.activeSelf);
        }
    }
}
