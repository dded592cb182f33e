/*
 * Tests fights and combat pieces built on FightTest and CombatScene. Each test gets a fresh scene
 * with the player at the origin holding 1000 HP, builds its prefabs and colliders in code, and
 * spawns them through the pools. It then steps the engine by fixed times and checks HP, pool
 * membership, active flags and the game counters. MiniBoss1Prefab wires the first mini boss's
 * melee triggers, wave spawn point and wave projectile, and several tests share it. Many asserts
 * fall in narrow time windows, so the Engine.Run durations and the order of spawns and moves carry
 * each step's meaning.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test builds its own CombatScene with the
    /// score, wave and kill counters reset.
    /// </summary>
    public class CombatTests : FightTest
    {
        /// <summary>Mini boss 1 with its melee and blink triggers, wave spawn point and wave.</summary>
        MiniBoss1Controller MiniBoss1Prefab()
        {
            // Every animation lasts 1 s by default, with the attack event at 0.5 s.
            var boss = CombatScene.BuildBoss<MiniBoss1Controller>(MiniBossType.MiniBoss1);
            // Triggers 0 and 2 report hits to the boss with those indices; each box is 2 by 2 and
            // sits one unit along local x.
            boss.TriggerAttack1 = CombatScene.AttackTrigger(boss, 0, 1, new Vector2(2, 2));
            boss.TriggerAttack3 = CombatScene.AttackTrigger(boss, 2, 1, new Vector2(2, 2));
            // The wave spawn point is one unit along local x from the boss.
            boss.attack1WavePos = CombatScene.Child(boss.transform, "WavePos").transform;
            boss.attack1WavePos.localPosition = new Vector3(1, 0);
            var wave = CombatScene.Projectile<EnemyBullet>(0);
            wave.Speed = 8;
            scene.Effects.miniBoss1Wave = wave.gameObject;
            return boss;
        }

        /// <summary>
        /// This test walks through a whole fight: appear, attack, take hits, die.
        /// </summary>
        [Fact]
        public void MiniBoss1FightHurtsThePlayerThenDiesAndIsRemoved()
        {
            // The boss starts at x 6, so its 2-wide melee box covers roughly x 6 to 8, away from
            // the player at the origin.
            var boss = scene.Spawn<MiniBoss1Controller>(MiniBoss1Prefab(), new Vector3(6, 0));
            // One enemy is set in the wave so that DiesFromHits can check the count drops by one.
            GameController.NumberOfEnermyOfWave = 1;
            // 400 is the level-0 HP, read before StartBoss.
            Assert.Equal(400, boss.MaxHP);
            Assert.Equal(400, boss.CurrentHp);
            boss.StartBoss(2f, 1f);

            // The appear sequence: 3 s idle, then the boss bar shows; nothing hurts the boss yet.
            Engine.Run(1);
            Assert.Equal("Idle", boss.AniControl.Ani.AnimationName);
            Assert.False(scene.GamePage.BossHp.activeSelf);
            // At 3.5 s the bar is up, but the boss still ignores HitDam because it has not
            // attacked yet.
            Engine.Run(2.5f);
            Assert.True(GamePage.IsBossUpdate);
            Assert.True(scene.GamePage.BossHp.activeSelf);
            boss.HitDam(50, false);
            Assert.Equal(400, boss.CurrentHp);

            // Fighting: melee hits 10, waves 12.
            RunUntil(() => false, 40);
            Assert.Contains(10f, losses);
            Assert.Contains(12f, losses);
            // Only drops are recorded and the player started at full HP, so this equality also
            // shows that the player's HP never rose during the run.
            Assert.Equal(scene.Player.PlayerMaxHp - scene.Player.PlayerHp, Sum(losses));
            Assert.True(boss.IsLive);

            // Hit until dead: half health brings the third attack in; death knocks the boss down.
            DiesFromHits(boss, "Knockdown");
        }

        /// <summary>
        /// Projectiles come from the bullet pool rather than the enemy pool, so
        /// BulletSpawner.IsSpawned tells whether a projectile was collected.
        /// </summary>
        Transform SpawnBullet(EnemyBullet prefab, Vector3 position, Vector3 velocity)
        {
            var t = scene.Enemies.BulletSpawner.Spawn(prefab.transform);
            t.position = position;
            t.GetComponent<EnemyBullet>().Velocity = velocity;
            return t;
        }

        /// <summary>
        /// Makes a solid box on the given layer; the tests use it for ground and walls on
        /// GroundLayer, which the rocket and reflex masks point at.
        /// </summary>
        static GameObject Box(string name, Vector3 position, Vector2 size, int layer)
        {
            var go = new GameObject(name) { layer = layer };
            go.transform.position = position;
            go.AddComponent<BoxCollider2D>().size = size;
            return go;
        }

        [Fact]
        public void EnemyProjectilesFlyHitAndGoBackToTheirPools()
        {
            var player = scene.Player;
            // A bullet flies by its velocity into the player, hurts once and is collected.
            var bullet = SpawnBullet(CombatScene.Projectile<EnemyBullet>(15), new Vector3(-5, 0), new Vector3(10, 0));
            // At speed 10 for 0.2 s, the bullet moves from x -5 to -3 (checked to one decimal
            // place).
            Engine.Run(0.2f);
            Assert.Equal(-3, bullet.position.x, 1);
            // By 0.7 s it has reached the player's 1 by 2 box at the origin and hit once: 1000 -
            // 15 = 985.
            Engine.Run(0.5f);
            Assert.Equal(985, player.PlayerHp);
            Assert.False(scene.Enemies.BulletSpawner.IsSpawned(bullet));

            // A bomb explodes after its delay; the clip's end event returns it to the pool.
            var boom = SpawnBullet(CombatScene.Projectile<EnemyBoom>(0), new Vector3(0, 20), Vector3.zero).GetComponent<EnemyBoom>();
            var animator = boom.GetComponent<Animator>();
            boom.StartBumpBump();
            // StartDestroy is set by 0.9 s, but IsDestroying turns true only between 0.9 s and 1.1
            // s.
            Engine.Run(0.9f);
            Assert.True(animator.GetBool(Animator.StringToHash("StartDestroy")));
            Assert.False(boom.IsDestroying);
            Engine.Run(0.2f);
            Assert.True(boom.IsDestroying);
            Assert.True(animator.GetBool(Animator.StringToHash("EndDestroy")));
            Assert.True(boom.gameObject.activeSelf);
            // EndDestroyEvent is called directly here; the bomb stays active until that call.
            boom.EndDestroyEvent();
            Assert.False(boom.gameObject.activeSelf);

            // A rocket homes on its target and is collected on touching the ground, with one blast.
            Box("Ground", new Vector3(0, -11), new Vector2(40, 2), CombatScene.GroundLayer);
            var rocketPrefab = CombatScene.Projectile<EnemyRocket>(0);
            AdventureScene.Set(rocketPrefab, "groundLayer", (LayerMask)(1 << CombatScene.GroundLayer));
            AdventureScene.Set(rocketPrefab, "effectPrefab", CombatScene.Prefab("Blast"));
            var rocket = SpawnBullet(rocketPrefab, new Vector3(-8, -5), Vector3.zero).GetComponent<EnemyRocket>();
            rocket.Speed = 6;
            var target = new GameObject("Target").transform;
            target.position = new Vector3(-3, -10);
            rocket.Follow(target, Vector3.right);
            Engine.Run(0.3f);
            // After 0.3 s from (-8, -5) the rocket has turned downward toward the target.
            Assert.True(rocket.transform.position.y < -5);
            Engine.Run(2);
            Assert.True(rocket.Collected);
            Assert.False(rocket.gameObject.activeSelf);
            // A second Collect after collection must not make another blast, so exactly one Blast
            // clone is expected.
            rocket.Collect();
            Assert.Single(System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "Blast(Clone)"));

            // A reflex bullet bounces off the masked walls, and is collected on its last contact.
            Box("WallRight", new Vector3(3, 10), new Vector2(1, 4), CombatScene.GroundLayer);
            Box("WallLeft", new Vector3(-3, 10), new Vector2(1, 4), CombatScene.GroundLayer);
            var reflexPrefab = CombatScene.Projectile<EnemyBulletReflex>(0);
            AdventureScene.Set(reflexPrefab, "layerMask", (LayerMask)(1 << CombatScene.GroundLayer));
            var reflex = SpawnBullet(reflexPrefab, new Vector3(0, 10), new Vector3(10, 0)).GetComponent<EnemyBulletReflex>();
            Engine.Run(0.3f);
            Assert.True(reflex.Velocity.x < 0);
            Engine.Run(0.5f);
            Assert.True(reflex.Velocity.x > 0);
            Engine.Run(0.5f);
            Assert.False(reflex.gameObject.activeSelf);

            // An effect dealing damage over time hurts by its rate while it overlaps the player.
            var fire = CombatScene.Projectile<EffectAsBullet>(10);
            AdventureScene.Set(fire, "damageOverTime", true);
            fire.onceTrigger = false;
            fire.disableOnTrigger = false;
            var effect = scene.Effects.Spawner.Spawn(fire.gameObject);
            Engine.Run(1);
            // The player had 985 HP after the bullet; 1 s of overlap at rate 10 leaves 975.
            Assert.Equal(975, player.PlayerHp, 0);
            // Moved to y 30, the effect no longer overlaps the player, so HP holds.
            effect.position = new Vector3(0, 30);
            Engine.Run(1);
            Assert.Equal(975, player.PlayerHp, 0);
        }

        [Fact]
        public void SpearSkipsADashingPlayerStunsThePlayerAndHitsTheTower()
        {
            var player = scene.Player;
            var spear = CombatScene.Projectile<EnemySpear>(20);
            spear.stun = true;
            spear.stunTime = 0.5f;

            // While the player is dashing, the spear passes through: no HP is lost, and it flies
            // on past x 1 still spawned.
            player.State.IsDashing = true;
            var first = SpawnBullet(spear, new Vector3(-3, 0), new Vector3(10, 0));
            Engine.Run(0.6f);
            Assert.Equal(1000, player.PlayerHp);
            Assert.True(first.position.x > 1);
            Assert.True(scene.Enemies.BulletSpawner.IsSpawned(first));

            player.State.IsDashing = false;
            // The added MoveFollowXCam is switched off before any stun, to check that the stun's
            // end does not turn it back on.
            var off = player.gameObject.AddComponent<MoveFollowXCam>();
            off.enabled = false;
            var second = SpawnBullet(spear, new Vector3(-3, 0), new Vector3(10, 0));
            Engine.Run(0.3f);
            // The spear does 20 damage (1000 - 20 = 980), is collected, and the 0.5 s stun
            // disables the PlayerController.
            Assert.Equal(980, player.PlayerHp);
            Assert.False(scene.Enemies.BulletSpawner.IsSpawned(second));
            Assert.False(player.enabled);
            // A second stun while the first runs holds the player to its own end; a script off before stays off.
            SpawnBullet(spear, new Vector3(-3, 0), new Vector3(10, 0));
            Engine.Run(0.6f);
            // The third spear takes another 20, leaving 960.
            Assert.Equal(960, player.PlayerHp);
            Assert.False(player.enabled);
            Engine.Run(0.3f);
            Assert.True(player.enabled);
            Assert.False(off.enabled);

            // The tower stands at y 10, away from the player, so only the spear at y 10 reaches
            // it.
            var tower = new GameObject("Tower") { tag = GameTag.TowerTag };
            tower.transform.position = new Vector3(0, 10);
            tower.AddComponent<BoxCollider2D>();
            new GameObject("Defense").AddComponent<DefenseModeController>().CurTower = tower.AddComponent<TowerController>();
            SpawnBullet(spear, new Vector3(-3, 10), new Vector3(10, 0));
            Engine.Run(0.5f);
            // After one spear of damage 20, the tower's HP is 80.
            Assert.Equal(80, DefenseModeController.Instance.CurTower.Hp);
        }

        [Fact]
        public void AppearEffectsAndPooledEffectsDespawnAfterTheirLiveTime()
        {
            // The clone names show the mapping: Enemy4 uses the SpawnEnemy2 effect, and Enemy2
            // uses SpawnEnemy1.
            scene.Effects.SpawnAppearEffectEnemy(EnemyType.Enemy4, new Vector3(1, 2));
            scene.Effects.SpawnAppearEffectEnemy(EnemyType.Enemy2, new Vector3(3, 4));
            Assert.Equal(new Vector3(1, 2), Clone("SpawnEnemy2").position);
            Assert.Equal(new Vector3(3, 4), Clone("SpawnEnemy1").position);

            // A player-bullet manager with its own SpawnPool, so an effect with
            // PoolType.PlayerBullet goes back to this pool.
            var bullets = new GameObject("PlayerBullets").AddComponent<PlayerBulletManager>();
            bullets.Spawner = bullets.gameObject.AddComponent<PathologicalGames.SpawnPool>();
            var effect = CombatScene.Prefab("Effect", typeof(EffectPool)).GetComponent<EffectPool>();
            // With a LiveTime of 0.5 s, both objects are alive at 0.4 s and despawned by 0.6 s.
            AdventureScene.Set(effect, "LiveTime", 0.5f);
            AdventureScene.Set(effect, "IsSetParent", true);
            var bullet = CombatScene.Prefab("Bullet", typeof(EffectPool)).GetComponent<EffectPool>();
            bullet.PoolType = PoolType.PlayerBullet;
            AdventureScene.Set(bullet, "LiveTime", 0.5f);
            var e = scene.Effects.Spawner.Spawn(effect.gameObject);
            var b = bullets.Spawner.Spawn(bullet.gameObject);
            Engine.Run(0.4f);
            // IsSetParent puts the effect under the EffectManager's transform.
            Assert.Equal(scene.Effects.transform, e.parent);
            Assert.True(e.gameObject.activeSelf && b.gameObject.activeSelf);
            Engine.Run(0.2f);
            Assert.False(scene.Effects.Spawner.IsSpawned(e));
            Assert.False(bullets.Spawner.IsSpawned(b));
            // A respawned effect lives its full time again.
            Assert.Same(e, scene.Effects.Spawner.Spawn(effect.gameObject));
            Engine.Run(0.4f);
            Assert.True(scene.Effects.Spawner.IsSpawned(e));
        }

        [Fact]
        public void PropsBreakOnceCheckPointsRecordTheRespawnAndTreesShowNearThePlayer()
        {
            // Each prop breaks on the second of its two hits.
            foreach (var prop in new BaseObj[] { new GameObject("Box").AddComponent<BoxObj>(), new GameObject("Barrel").AddComponent<BarrelObj>() })
            {
                prop.transform.position = new Vector3(4, 0);
                prop.OnHit();
                prop.OnHit();
                Assert.False(prop.gameObject.activeSelf);
            }
            // Each break leaves one BreakBoxEffect at x 4 and plays BoxBreak once, so there are
            // two of each.
            Assert.Equal(2, System.Array.FindAll(Object.FindObjectsOfType<Transform>(), t => t.name == "BreakBoxEffect(Clone)" && t.position.x == 4).Length);
            Assert.Equal(2, scene.Audio.PlayedClips.FindAll(c => c == scene.Sounds.BoxBreak.Clip).Count);

            var point = new GameObject("CheckPoint");
            point.transform.position = new Vector3(3, 0);
            var animator = point.AddComponent<Animator>();
            point.AddComponent<BoxCollider2D>().isTrigger = true;
            var checkPoint = point.AddComponent<CheckPoint>();
            // Before the player arrives, the check point shows Normal.
            Engine.Step(0.1f);
            Assert.Equal("Normal", animator.CurrentState);
            // Moving the player onto the trigger activates the check point and records (3, 0) as
            // the respawn point.
            scene.Player.transform.position = new Vector3(3, 0);
            Engine.Step(0.1f);
            Assert.True(checkPoint.IsActive);
            Assert.Equal("Active", animator.CurrentState);
            Assert.Equal(new Vector3(3, 0), scene.Player.DefaultPos);
            // After the respawn is reset to the origin and the player leaves and comes back,
            // DefaultPos stays at the origin: an active check point records only once.
            scene.Player.SetCheckPointPosition(Vector3.zero);
            scene.Player.transform.position = Vector3.zero;
            Engine.Step(0.1f);
            scene.Player.transform.position = new Vector3(3, 0);
            Engine.Step(0.1f);
            Assert.Equal(Vector3.zero, scene.Player.DefaultPos);

            var tree = new GameObject("Tree");
            // The tree is kept inactive while it is built, so the component's Awake runs on
            // activation with the Present child already in place.
            tree.SetActive(false);
            var present = CombatScene.Child(tree.transform, "Present");
            tree.AddComponent<CayThongNoel>();
            tree.transform.position = new Vector3(20, 5);
            tree.SetActive(true);
            // With the player at the origin, the present stays hidden; once the player is at x
            // 6.5, it shows.
            Engine.Run(0.5f);
            Assert.False(present.activeSelf);
            scene.Player.transform.position = new Vector3(6.5f, 0);
            Engine.Step(0.1f);
            Assert.True(present.activeSelf);
        }

        [Fact]
        public void TriggersPassTheirHitsToTheirControllers()
        {
            var player = scene.Player;
            var boss = scene.Spawn<MiniBoss1Controller>(MiniBoss1Prefab(), new Vector3(6, 0));
            // The collision trigger passes hits only in its first 0.1 s, then turns itself off.
            var trigger = boss.TriggerAttack1;
            trigger.SetActive(true);
            // At x 6 the trigger overlaps nothing and turns itself off within 0.2 s.
            Engine.Run(0.2f);
            Assert.False(trigger.activeSelf);
            // At x -1 the trigger's box covers x -1 to 1 and so overlaps the player, but it is
            // still inactive, so no harm is done.
            boss.transform.position = new Vector3(-1, 0);
            Engine.Run(0.2f);
            Assert.Equal(1000, player.PlayerHp);
            trigger.SetActive(true);
            Engine.Step(0.1f);
            // Reactivated while overlapping the player, the trigger passes one melee hit of 10.
            Assert.Equal(990, player.PlayerHp);
            Engine.Run(0.2f);
            Assert.False(trigger.activeSelf);

            // The check collider passes every entry; the boss body hurts what is on the player's layer.
            var body = CombatScene.Child(boss.transform, "Body");
            var box = body.AddComponent<BoxCollider2D>();
            box.isTrigger = true;
            box.size = new Vector2(2, 2);
            // The 2 by 2 body at x -1 overlaps the player and takes another 10: 990 - 10 = 980.
            body.AddComponent<BossCheckCollition>().Controller = boss;
            Engine.Step(0.1f);
            Assert.Equal(980, player.PlayerHp);
            Box("Wall", new Vector3(-1, 10), Vector2.one, CombatScene.GroundLayer);
            // At the wall the body overlaps only a ground-layer collider, which is not on the
            // player's layer, so no damage follows.
            boss.transform.position = new Vector3(-1, 10);
            Engine.Step(0.1f);
            Assert.Equal(980, player.PlayerHp);

            // Enemy 10's attack triggers pass only the player, with their index.
            var enemy = CombatScene.Prefab("Enemy10", typeof(Enemy10Controller)).GetComponent<Enemy10Controller>();
            enemy.EType = EnemyType.Enemy10;
            var attack = CombatScene.Child(enemy.transform, "Attack");
            attack.AddComponent<BoxCollider2D>().isTrigger = true;
            var relay = attack.AddComponent<Enemy10AttackTrigger>();
            relay.Controller = enemy;
            relay.TriggerIndex = 1;
            // The first Enemy10 spawns at the wall and hurts nothing; the second, at the origin,
            // hits the player for 15 (980 - 15 = 965).
            scene.Spawn<Enemy10Controller>(enemy, new Vector3(-1, 10));
            Engine.Step(0.1f);
            scene.Spawn<Enemy10Controller>(enemy, Vector3.zero);
            Engine.Step(0.1f);
            Assert.Equal(965, player.PlayerHp);
        }

        [Fact]
        public void AHitEnemyShowsItsHpBarAtItsHpbarPosition()
        {
            var prefab = CombatScene.Prefab("Enemy1", typeof(Enemy)).GetComponent<Enemy>();
            prefab.HpbarPosition = Vector3.up;
            var enemy = scene.Spawn<Enemy>(prefab, new Vector3(2, 0));
            // From 60 HP, a hit of 20 leaves 40, so the bar's progress scale is 40/60.
            enemy.HitDam(20, false);
            var bar = enemy.GetComponentInChildren<EnemyHpBar>();
            Assert.True(bar.gameObject.activeInHierarchy);
            // The bar sits at the enemy's (2, 0) plus HpbarPosition (0, 1).
            Assert.Equal(new Vector3(2, 1), bar.transform.position);
            Assert.Equal(40f / 60, bar.transform.Find("Progress").localScale.x, 3);
        }

        [Fact]
        public void AKilledEnemyGoesBackToItsPoolAndIsReusedAlive()
        {
            var prefab = CombatScene.Prefab("Enemy1", typeof(BoxCollider2D), typeof(Enemy));
            var enemy = scene.Spawn<Enemy>(prefab.transform, Vector3.zero);
            GameController.NumberOfEnermyOfWave = 1;
            // 100 damage is more than the 60 HP, so this one hit kills the enemy, which leaves the
            // pool and the wave count.
            enemy.HitDam(100, false);
            Assert.False(enemy.gameObject.activeSelf || scene.Enemies.EnemySpawner.IsSpawned(enemy.transform));
            Assert.Equal(0, GameController.NumberOfEnermyOfWave);
            // Spawning again returns the same instance, alive and back to 60 HP.
            Assert.Same(enemy, scene.Spawn<Enemy>(prefab.transform, Vector3.zero));
            Assert.True(enemy.IsLive);
            Assert.Equal(60, enemy.CurrentHp);
        }

        [Fact]
        public void StatsComeFromTheDataEnemiesDieOnceAndThePlayerDiesAtZero()
        {
            var prefab = CombatScene.Prefab("Enemy3", typeof(Enemy10Controller)).GetComponent<Enemy10Controller>();
            prefab.EType = EnemyType.Enemy3;
            var enemy = scene.Spawn<Enemy10Controller>(prefab, Vector3.zero);
            // At level 0 and scale 1.5, MaxHP is 150, which means a base of 100.
            enemy.BuildStat(statLevel: 0, statScale: 1.5f);
            Assert.Equal(150, enemy.MaxHP);
            GameController.NumberOfEnermyOfWave = 1;
            // 150 - 100 = 50.
            enemy.HitDam(100, false);
            Assert.Equal(50, enemy.CurrentHp);
            enemy.HitDam(100, false);
            enemy.HitDam(100, false);
            // The extra hits and KillEnemy after death are counted once: the wave goes from 1 to 0
            // and the kill count is 1.
            enemy.KillEnemy();
            Assert.False(enemy.IsLive);
            Assert.Equal(0, GameController.NumberOfEnermyOfWave);
            Assert.Equal(1, GameController.NumEnemiesKilled);

            var boss = scene.Spawn<MiniBoss1Controller>(MiniBoss1Prefab(), new Vector3(6, 0));
            // HP is set to 1 first to show that BuildStat refills it: 400 × 0.5 = 200, and Damage3
            // and Score scale the same way, to 7.5 and 75.
            boss.CurrentHp = 1;
            boss.BuildStat(0, 0.5f);
            Assert.Equal(200, boss.CurrentHp);
            Assert.Equal(7.5f, boss.Damage3);
            Assert.Equal(75, boss.Score);

            var player = scene.Player;
            // With the static Knowndown flag set, TakeDam does not knock the player down, but
            // TakeDamFromEnemy does, and it clears the flag.
            PlayerController.Knowndown = true;
            player.TakeDam(100, false, false);
            Assert.False(player.State.IsKnowndown);
            player.TakeDamFromEnemy(100);
            Assert.True(player.State.IsKnowndown);
            Assert.False(PlayerController.Knowndown);
            // Damage beyond the remaining HP stops HP at 0 rather than going below.
            player.TakeDamFromEnemy(2000);
            Assert.Equal(0, player.PlayerHp);
            Assert.False(player.IsLive);
            // Full healing restores 1000 HP and spawns a HoiMau effect.
            player.AddFullHp(true);
            Assert.Equal(1000, player.PlayerHp);
            Assert.NotNull(Clone("HoiMau"));

            // A camera shake moves the camera about, then leaves it where it was.
            GameController.Instance.ShakeCameraBig();
            Engine.Step(0.1f);
            // A small shake is started while the big one is still running.
            GameController.Instance.ShakeCameraSmall();
            Assert.NotEqual(new Vector3(0, 0, -10), scene.Camera.position);
            Engine.Run(0.5f);
            Assert.Equal(new Vector3(0, 0, -10), scene.Camera.position);
        }

        /// <summary>
        /// Totals the recorded HP losses, to compare with the HP the player lost.
        /// </summary>
        static float Sum(List<float> values)
        {
            float sum = 0;
            foreach (var v in values) sum += v;
            return sum;
        }
    }
}
