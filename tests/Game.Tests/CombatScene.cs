using System;
using System.Collections.Generic;
using PathologicalGames;
using Spine;
using Spine.Unity;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Base of the fight tests: a fresh CombatScene and the steps of a boss fight.</summary>
    public abstract class FightTest : EngineTest
    {
        protected readonly CombatScene scene;
        /// <summary>Each loss of the player's HP that RunUntil saw.</summary>
        protected readonly List<float> losses = new List<float>();

        protected FightTest()
        {
            scene = new CombatScene();
        }

        /// <summary>Spawns the boss with its level-0 stats and starts it: it can't be hurt until it attacks.</summary>
        protected T Begin<T>(T prefab, float x, float y, float maxHp) where T : MiniBossController
        {
            var boss = scene.Spawn<T>(prefab, new Vector3(x, y));
            GameController.NumberOfEnermyOfWave = 1;
            Assert.Equal(maxHp, boss.MaxHP);
            boss.StartBoss(0.5f, 0.5f);
            Engine.Run(3.9f);
            boss.HitDam(100, false);
            Assert.Equal(maxHp, boss.CurrentHp);
            Assert.True(scene.GamePage.BossHp.activeSelf);
            Engine.Run(0.2f);
            Assert.True(boss.CanHitDam);
            return boss;
        }

        /// <summary>Steps frames until done or the time is up, recording each loss of the player's HP; returns done().</summary>
        protected bool RunUntil(Func<bool> done, float seconds)
        {
            for (float t = 0; t < seconds && !done(); t += 1f / 60)
            {
                float hp = scene.Player.PlayerHp;
                Engine.Step(1f / 60);
                if (scene.Player.PlayerHp < hp)
                    losses.Add(hp - scene.Player.PlayerHp);
            }
            return done();
        }

        /// <summary>The first loss of the player's HP is one of the given damages.</summary>
        protected void HurtsThePlayer(params float[] damages)
        {
            RunUntil(() => losses.Count > 0, 20);
            Assert.Contains(losses[0], damages);
        }

        /// <summary>
        /// Hits the boss until it dies (showing lastAnimation, if given); after its 2 s knockdown it is
        /// removed with +100 score, the wave counter, kill count and boss bar updated.
        /// </summary>
        protected void DiesFromHits(MiniBossController boss, string lastAnimation = null)
        {
            int wave = GameController.NumberOfEnermyOfWave;
            RunUntil(() => { boss.HitDam(boss.MaxHP / 4, false); return !boss.IsLive; }, 10);
            Assert.Equal(0, boss.CurrentHp);
            if (lastAnimation != null)
                Assert.Equal(lastAnimation, boss.AniControl.Ani.AnimationName);
            Engine.Run(1.9f);
            Assert.Equal(0, GameController.Score);
            Engine.Run(0.2f);
            Assert.Equal(100, GameController.Score);
            Assert.Equal(wave - 1, GameController.NumberOfEnermyOfWave);
            Assert.Equal(1, GameController.NumEnemiesKilled);
            Assert.False(GamePage.IsBossUpdate);
            Assert.False(scene.GamePage.BossHp.activeSelf);
            Assert.False(boss.gameObject.activeSelf);
            Assert.False(scene.Enemies.EnemySpawner.IsSpawned(boss.transform));
            Assert.Contains(scene.Sounds.BossDie.Clip, scene.Audio.PlayedClips);
        }

        /// <summary>The first clone of the named prefab in play.</summary>
        protected static Transform Clone(string name)
        {
            return Array.Find(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.name == name + "(Clone)");
        }
    }

    /// <summary>
    /// Builds in code what a fight scene holds: game controller, map limits at x -10 and 10 with a
    /// camera, pages with the HP bars, game data (read from Data/), sounds, the effect and enemy
    /// pools with placeholder effects, and the player (tag "P", layer PlayerLayer) at the origin.
    /// </summary>
    public class CombatScene
    {
        public const int PlayerLayer = 8;
        public const int GroundLayer = 9;
        /// <summary>Name of the one event every placeholder animation raises halfway through.</summary>
        public const string AttackEvent = "attack";

        public PlayerController Player;
        public GamePage GamePage;
        public EffectManager Effects;
        public EnemyManager Enemies;
        public SoundController Sounds;
        public AudioSource Audio;
        public Transform Camera;

        public CombatScene()
        {
            AdventureScene.BuildManagers();
            GameController.Score = 0;
            GameController.NumberOfEnermyOfWave = 0;
            GameController.NumEnemiesKilled = 0;
            GameController.PlayMode = PlayMode.Adventure;
            GamePage.IsBossUpdate = false;
            PlayerController.Knowndown = false;
            Sounds = SoundController.Instance;
            Audio = Sounds.GetComponent<AudioSource>();
            Effects = EffectManager.Instance;
            Enemies = EnemyManager.Instance;

            var map = new GameObject("Map").AddComponent<MapManager>();
            map.LimitLeft = new GameObject("LimitLeft").transform;
            map.LimitLeft.position = new Vector3(-10, 0);
            map.LimitRight = new GameObject("LimitRight").transform;
            map.LimitRight.position = new Vector3(10, 0);
            map.ProCam = new GameObject("Camera").AddComponent<Com.LuisPedroFonseca.ProCamera2D.ProCamera2D>();
            Camera = map.ProCam.transform;
            Camera.position = new Vector3(0, 0, -10);

            GamePage = AdventureScene.BuildPages().GamePage;
            GamePage.BossHp.SetActive(false);

            var player = new GameObject("Player") { tag = GameTag.PlayerTag, layer = PlayerLayer };
            player.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
            player.AddComponent<Rigidbody2D>();
            Player = player.AddComponent<PlayerController>();
            Player.PlayerMaxHp = 1000;
            Player.InitPlayerInfor(0);
        }

        /// <summary>
        /// An inactive prefab of mini boss T with placeholder art: the skeleton (child "Skeleton",
        /// with a MeshRenderer) holds Idle, Run, Attack_01..03, Knockdown and the extra animations,
        /// each animLength long with AttackEvent at half. The boss has tag "B" (no body collider: the
        /// stand-in has no layer matrix to keep it out of its own triggers), aims at the player's
        /// layer and stands on the ground layer.
        /// </summary>
        public static T BuildBoss<T>(MiniBossType type, float animLength = 1f, params string[] extraAnimations) where T : MiniBossController
        {
            var root = Prefab(typeof(T).Name);
            root.tag = GameTag.BossTag;
            var boss = root.AddComponent<T>();
            boss.MiniBossType = type;
            boss.PlayerCheck = 1 << PlayerLayer;
            boss.GroundCheck = 1 << GroundLayer;
            var data = new SkeletonData();
            foreach (var name in new[] { "Idle", "Run", "Attack_01", "Attack_02", "Attack_03", "Knockdown" })
                data.Animations.Add(new Spine.Animation(name, animLength, new Spine.Event(animLength / 2, new EventData(AttackEvent))));
            foreach (var name in extraAnimations)
                data.Animations.Add(new Spine.Animation(name, animLength, new Spine.Event(animLength / 2, new EventData(AttackEvent))));
            var asset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            asset.SetData(data);
            var skeleton = Child(root.transform, "Skeleton");
            skeleton.AddComponent<MeshRenderer>();
            var ani = skeleton.AddComponent<SkeletonAnimation>();
            ani.skeletonDataAsset = asset;
            root.GetComponent<EnemyAnimation>().Ani = ani;
            return boss;
        }

        /// <summary>
        /// An inactive child of the boss with a trigger box (size, at local x) that passes its hits to
        /// the boss as triggerIndex.
        /// </summary>
        public static GameObject AttackTrigger(BossController boss, int triggerIndex, float x, Vector2 size)
        {
            var trigger = Child(boss.transform, "Trigger" + triggerIndex);
            trigger.transform.localPosition = new Vector3(x, 0);
            var box = trigger.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = size;
            var forward = trigger.AddComponent<BossCollisionTrigger>();
            AdventureScene.Set(forward, "_triggerIndex", triggerIndex);
            AdventureScene.Set(forward, "Controller", boss);
            trigger.SetActive(false);
            return trigger;
        }

        /// <summary>An inactive prefab (kept out of play) holding the given components.</summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            var go = new GameObject(name);
            go.SetActive(false);
            foreach (var type in components)
                go.AddComponent(type);
            return go;
        }

        /// <summary>An inactive projectile prefab of type T with a trigger circle of radius 0.25.</summary>
        public static T Projectile<T>(float damage) where T : EnemyBullet
        {
            var go = Prefab(typeof(T).Name);
            go.AddComponent<CircleCollider2D>().radius = 0.25f;
            go.GetComponent<CircleCollider2D>().isTrigger = true;
            var bullet = go.AddComponent<T>();
            bullet.damage = damage;
            return bullet;
        }

        public T Spawn<T>(Component prefab, Vector3 position) where T : Component
        {
            var t = Enemies.EnemySpawner.Spawn(prefab.transform);
            t.position = position;
            return t.GetComponent<T>();
        }

        public static GameObject Child(Transform parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go;
        }
    }
}
