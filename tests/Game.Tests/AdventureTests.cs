/*
 * Drives adventure mode through chapter 1 of the example scene and checks placement, wave flow,
 * the mini boss fight, chapter completion, mid-run saving, revives and replay. xUnit makes a new
 * instance for each test, so every test builds its own scene in the constructor, which also zeroes
 * the game's static counters. Start picks chapter 0 and begins the run. A save written with
 * SaveAtLevel2 has to come before Start, because the start reads it. PlayUntil moves the scene
 * forward in 1/60 s frames, with or without attacks, until a condition holds or a game-time limit
 * runs out; the assertions then read scene objects, controller statics and PrefData between
 * frames.
 */
using System;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>Chapter 1 of the shipped data in the example's scene: level 1 holds a normal wave
    /// and an 8 s timed wave, level 2 a normal wave and a mini boss 1 wave.</summary>
    public class AdventureTests : EngineTest
    {
        private readonly AdventureScene scene;
        private AdventureModeController Adventure => scene.Controller;

        public AdventureTests()
        {
            scene = AdventureScene.Build();
            // The game's static counters, fresh as in a new process.
            GameController.NumberOfEnermyOfWave = GameController.NumEnemiesKilled = GameController.Score = 0;
        }

        /// <summary>
        /// The run's starting level and HP come from whatever PrefData holds at this call: with
        /// SaveAtLevel2(70) set first, the run resumes at CurrentLevel 1 with 70 HP.
        /// </summary>
        private void Start()
        {
            Adventure.SetChapter(0);
            Adventure.StartAdventureMode();
        }

        /// <summary>Plays (as the example's player) until the condition holds; fails past the limit.</summary>
        private void PlayUntil(Func<bool> done, bool attack = true, float limit = 30)
        {
            // The end time is fixed once, from Time.time at entry, so the limit counts game time,
            // not wall time; the default 30 s is about 1800 frames of 1/60 s. The condition is
            // checked before each frame, so one that already holds plays no frame at all.
            for (float end = Time.time + limit; !done(); scene.Play(1 / 60f, attack))
                Assert.True(Time.time < end, "timed out");
        }

        /// <summary>Sets the save a mid-run quit leaves, so the next start resumes at level 2.</summary>
        private static void SaveAtLevel2(float hp)
        {
            // Level indices start at 0, so level 1 here is the second level; the test reads it
            // back as CurrentLevel == 1 after a resume.
            PrefData.SetQuitAdventureWhenPlaying(0, true);
            PrefData.SetQuitAdventureLevel(0, 1);
            PrefData.PlayerHPRemainingInAdventureMode = hp;
        }

        [Fact]
        public void StartingAChapterPlacesThePlayerAndSetsBoundsGatesAndLimitsFromTheSceneInfo()
        {
            Start();
            var bounds = MapManager.Instance.ProCamBounds;
            Assert.Equal(new Vector3(-6, 1), scene.Player.transform.position);
            Assert.Equal(new Vector3(-6, 1), scene.Player.DefaultPos);
            // The order is left, right, top, bottom. The player limits checked next sit 0.5 inside
            // the side bounds, for example -9 + 0.5 = -8.5.
            Assert.Equal(new[] { -9f, 9f, 5f, -3f }, new[] { bounds.LeftBoundary, bounds.RightBoundary, bounds.TopBoundary, bounds.BottomBoundary });
            Assert.Equal(-8.5f, PlayerController.LimitLeftPos);
            Assert.Equal(8.5f, PlayerController.LimitRightPos);
            Assert.Equal(new Vector3(-9, 0), scene.Gate1.transform.position);
            Assert.Equal(new Vector3(9, 0), scene.Gate2.transform.position);
            Assert.True(scene.Gate1.gameObject.activeSelf && scene.Player.IsLive);
            // Starting the chapter grants three revives; the revive test lowers this count by hand
            // to stand in for revives already used.
            Assert.Equal(3, PrefData.NumberReviveLeftInAdventureMode);
        }

        [Fact]
        public void Level1RunsItsNormalAndTimedWavesThenThePortalLoadsLevel2()
        {
            Start();
            // Walking into the start trigger begins level 1 with its banner.
            PlayUntil(() => scene.Content.gameObject.activeSelf, false, 2);
            Assert.Equal("Level 1", scene.Content.text);
            // The normal wave lasts while its enemies live.
            PlayUntil(() => GameController.NumberOfEnermyOfWave > 0, false);
            Assert.Equal("Wave 1", scene.Content.text);
            // Three more seconds without attacking keeps wave 1 running, since CurrentWave counts
            // from 0, and lets all of its enemies appear before they are counted.
            scene.Play(3, false);
            int wave1 = GameController.NumberOfEnermyOfWave;
            Assert.Equal(0, Adventure.CurrentWave);
            Assert.InRange(wave1, 2, 3);
            // Attacking until the second wave starts must kill exactly the enemies counted in wave
            // 1, no more and no fewer.
            PlayUntil(() => Adventure.CurrentWave == 1);
            Assert.Equal(wave1, GameController.NumEnemiesKilled);

            // The timed wave shows mm:ss, respawns when cleared and lasts its 8 s.
            PlayUntil(() => scene.Timer.gameObject.activeSelf);
            Assert.Equal("Wave 2", scene.Content.text);
            Assert.Equal("00:08", scene.Timer.text);
            float started = Time.time;
            PlayUntil(() => scene.Timer.text == "00:00");
            // The range from 7.9 to 8.5 s leaves room for frame steps of 1/60 s around the 8 s
            // timer.
            Assert.InRange(Time.time - started, 7.9f, 8.5f);
            // More than two kills after wave 1 are taken as proof that the timed wave was spawned
            // again after being cleared.
            Assert.True(GameController.NumEnemiesKilled - wave1 > 2, "the cleared wave was spawned again");

            // After the last wave the portal drops to the ground; standing in it loads level 2.
            PlayUntil(() => scene.Teleporter.gameObject.activeSelf, false);
            Assert.Equal(new Vector3(6, 0), scene.Teleporter.transform.position);
            // The 4 s limit covers walking into the portal; CurrentLevel 1 means level 2 has
            // loaded.
            PlayUntil(() => Adventure.CurrentLevel == 1, false, 4);
            Assert.True(scene.Loading.activeSelf);
            Assert.False(scene.Teleporter.gameObject.activeSelf);
            // (34, 1) is the controller's new position (40, 0) plus (-6, 1), the start position
            // checked in the first test.
            Assert.Equal(new Vector3(34, 1), scene.Player.transform.position);
            Assert.Equal(new Vector3(40, 0), Adventure.transform.position);
        }

        [Fact]
        public void TheMiniBossWaveRunsTheIntroAndFightHealsThePlayerAndTheLastLevelCompletesTheChapter()
        {
            // Resuming at level 2 with full HP, 100, puts the mini boss wave within reach without
            // playing level 1.
            SaveAtLevel2(100);
            Start();
            PlayUntil(() => scene.BeforeFight.gameObject.activeSelf);
            // The mini boss wave takes the mini boss scene info: wider bounds, zoomed out.
            Assert.Equal(new[] { 29f, 51f }, new[] { MapManager.Instance.ProCamBounds.LeftBoundary, MapManager.Instance.ProCamBounds.RightBoundary });
            Assert.Equal(0.9f, MapManager.Instance.ProCam.Zoom);
            Assert.NotNull(scene.PlayerIcon.sprite);
            Assert.NotNull(scene.BossIcon.sprite);
            // The boss spawns behind the intro, then the intro ends and the fight starts.
            PlayUntil(() => UnityEngine.Object.FindObjectOfType<MiniBoss1Controller>() != null, false);
            var boss = UnityEngine.Object.FindObjectOfType<MiniBoss1Controller>();
            Assert.True(scene.BeforeFight.gameObject.activeSelf);
            PlayUntil(() => !scene.BeforeFight.gameObject.activeSelf, false);
            // Losing 20 HP (100 down to 80) makes the heal visible: HP is still below 100 right
            // after the boss dies and must climb back to 100 within 15 s.
            scene.Player.TakeDam(20, false);
            PlayUntil(() => !boss.IsLive);
            Assert.True(scene.Player.PlayerHp < 100);
            PlayUntil(() => scene.Player.PlayerHp == 100, true, 15);

            PlayUntil(() => scene.CompletePopup.activeSelf);
            // Clearing the last level of chapter 0 unlocks chapter 1, and no portal appears.
            Assert.Equal(1, PrefData.ChapterUnlockedInAdventureMode);
            Assert.False(scene.Teleporter.gameObject.activeSelf);

            // Completing it again once a later chapter is unlocked keeps that progress.
            PrefData.ChapterUnlockedInAdventureMode = 2;
            SaveAtLevel2(100);
            // The finished run is ended before a second Start, which resumes at level 2 again
            // through the save written just above it.
            Adventure.FinishAdventureMode();
            Start();
            // The 60 s limit covers replaying all of level 2, including the mini boss.
            PlayUntil(() => scene.CompletePopup.activeSelf, true, 60);
            // The unlock count stays at 2 and is not lowered back to 1.
            Assert.Equal(2, PrefData.ChapterUnlockedInAdventureMode);
        }

        [Fact]
        public void DestroyingTheControllerMidRunSavesLevelAndHpAndTheNextStartResumesThere()
        {
            SaveAtLevel2(70);
            Start();
            Assert.Equal(1, Adventure.CurrentLevel);
            Assert.Equal(70, scene.Player.PlayerHp);
            // The background shows the saved level's variant.
            Assert.True(UnityEngine.Object.FindObjectOfType<MoveFollowXCam>().Follows[1].activeSelf);
            // The quit flag is cleared once the saved run has resumed.
            Assert.False(PrefData.GetQuitAdventureWhenPlaying(0));
            scene.Player.TakeDam(25, false);
            UnityEngine.Object.Destroy(Adventure.gameObject);
            // The destroy only takes effect after one frame is stepped, and the save it triggers
            // can be read only after that: the HP saved is 70 - 25 = 45 at level index 1.
            Engine.Step(1 / 60f);
            Assert.True(PrefData.GetQuitAdventureWhenPlaying(0));
            Assert.Equal(1, PrefData.GetQuitAdventureLevel(0));
            Assert.Equal(45, PrefData.PlayerHPRemainingInAdventureMode);

            // A quit in level 1 leaves nothing to resume.
            Engine.Reset();
            var first = AdventureScene.Build();
            first.Controller.SetChapter(0);
            first.Controller.StartAdventureMode();
            // The flag is set by hand in level 1; destroying the controller there has to clear it
            // again.
            PrefData.SetQuitAdventureWhenPlaying(0, true);
            UnityEngine.Object.Destroy(first.Controller.gameObject);
            Engine.Step(1 / 60f);
            Assert.False(PrefData.GetQuitAdventureWhenPlaying(0));
        }

        [Fact]
        public void TheDeadPlayerRevivesForTheNextRevivesGemsAndTheRunGoesOn()
        {
            Start();
            var popup = PageManager.Instance.GamePopup;
            var loseChoice = popup.transform.Find("LoseChoice").gameObject;
            PlayUntil(() => GameController.NumberOfEnermyOfWave > 0, false);
            // Moving the player away from the start lets the check at the revive see that the
            // position is reset to (-6, 1).
            scene.Player.transform.position = new Vector3(5, 1);
            scene.Player.TakeDam(500, false);
            Assert.True(loseChoice.activeInHierarchy);

            // One revive used: the next costs 20 gems, and 15 are refused as the game's other buys.
            PrefData.NumberReviveLeftInAdventureMode = 2;
            // The gem total used here is 15 + 10 - 20 = 5, which is what the revive is expected to
            // leave.
            PrefData.UpdateGem(15);
            popup.OnReviveClick();
            // The first click, with 15 gems against a cost of 20, changes nothing: the player
            // stays dead and only the notice appears.
            Assert.False(scene.Player.IsLive);
            Assert.Equal("Not enough gems!", NotifyPage.Instance.TxtMessage.text);
            PrefData.UpdateGem(10);
            popup.OnReviveClick();
            Assert.False(popup.gameObject.activeSelf || loseChoice.activeSelf);
            Assert.True(scene.Player.IsLive);
            Assert.Equal(100, scene.Player.PlayerHp);
            Assert.Equal(5, PrefData.GetGem());
            // The count drops from 2 to 1, and the run goes on until the second wave starts.
            Assert.Equal(1, PrefData.NumberReviveLeftInAdventureMode);
            Assert.Equal(new Vector3(-6, 1), scene.Player.transform.position);
            PlayUntil(() => Adventure.CurrentWave == 1);

            // With no revives left, the click is refused whatever the gem count.
            PrefData.NumberReviveLeftInAdventureMode = 0;
            scene.Player.TakeDam(500, false);
            popup.OnReviveClick();
            Assert.False(scene.Player.IsLive);
            Assert.Equal("No revive left!", NotifyPage.Instance.TxtMessage.text);
        }

        [Fact]
        public void ReplayAfterDeathClearsTheOldRunAndTheReplayedFirstWaveEnds()
        {
            SaveAtLevel2(40);
            Start();
            PlayUntil(() => GameController.NumberOfEnermyOfWave > 0, false);
            scene.Play(3, false);
            // An enemy bullet taken from the pool lets the test check that a replay also puts
            // projectiles away.
            var bullet = EnemyManager.Instance.BulletSpawner.Spawn(CombatScene.Projectile<EnemyBullet>(1).transform);
            GameController.Score = 100;
            scene.Player.TakeDam(500, false);
            PageManager.Instance.GamePopup.OnReplayClick();
            Assert.False(scene.CompletePopup.activeSelf || bullet.gameObject.activeSelf);
            Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Enemy>(), e => e.gameObject.activeInHierarchy);
            Assert.Equal(0, GameController.NumberOfEnermyOfWave);
            Assert.Equal(0, GameController.Score);
            // Replay starts over from level index 0 with full HP. It does not use the saved level
            // 2 or the 40 HP.
            Assert.Equal(0, Adventure.CurrentLevel);
            Assert.Equal(100, scene.Player.PlayerHp);
            Assert.Equal(new Vector3(-6, 1), scene.Player.transform.position);
            PlayUntil(() => Adventure.CurrentWave == 1);
        }

        [Fact]
        public void AnOutOfRangeChapterIsIgnored()
        {
            // Chapter 1 is accepted, and it is still set after 2 and -1 are refused, so the
            // scene's data has no chapter 2; none of these calls starts a run.
            Adventure.SetChapter(1, 0);
            Adventure.SetChapter(2);
            Adventure.SetChapter(-1);
            Assert.Equal(1, Adventure.CurrentChapter);
            Assert.Equal(0, Adventure.CurrentLevel);
        }
    }
}
