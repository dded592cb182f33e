/*
 * Tests AdventureChapterData's lookups against a small two-chapter data set built in code. Data
 * builds the chapters, the one level and the enemy settings, and the Tier, Rule and Wave helpers
 * fill in their parts. Each test asks one chapter, level and wave index triple, mostly 1, 0, 0,
 * which is chapter 1's only level and wave. The tests check spawn counts, random draws, boss picks
 * and the defaults returned for indices out of range. The draw tests seed Unity's Random first so
 * the drawn sets come out the same on every run.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static AdventureChapterData;

namespace Game.Tests
{
    public class ChapterDataTests : EngineTest
    {
        /// <summary>Chapter 0 lists Enemy1 (tier 1); chapter 1 lists Enemy2 (tier 1) and Enemy3 (tier 2), one wave.</summary>
        private static AdventureChapterData Data(AdventureWave wave, params AdventureLevelRule[] rules)
        {
            // A ScriptableObject is made through CreateInstance rather than new, and its fields
            // are then filled in one by one.
            var data = ScriptableObject.CreateInstance<AdventureChapterData>();
            // The level sits at (5, 1, 0); the defaults test reads this position back through
            // GetlevelPosition(1, 0).
            var level = new AdventureLevel { levelPosition = new Vector3(5, 1), rules = rules, waves = new[] { wave } };
            // Chapter 0 has no levels, so any level index in it is out of range; its Enemy1 still
            // shows up in larger tier-1 waves of chapter 1, as the second test expects.
            data.Chapters = new[]
            {
                new AdventureChapter { enemies = new[] { Tier(EnemyType.Enemy1, 1) }, levels = new AdventureLevel[0] },
                new AdventureChapter { enemies = new[] { Tier(EnemyType.Enemy2, 1), Tier(EnemyType.Enemy3, 2) }, levels = new[] { level }, scale = 2 },
            };
            // Enemy2 has two settings, and the lookup test expects the first one, (1, 2) and
            // melee, so the (9, 9) entry must stay second. Enemy3 leaves isMelee false.
            data.Settings = new[]
            {
                new EnemySetting { enemyType = EnemyType.Enemy2, heightLimit = new Vector2(1, 2), isMelee = true },
                new EnemySetting { enemyType = EnemyType.Enemy2, heightLimit = new Vector2(9, 9) },
                new EnemySetting { enemyType = EnemyType.Enemy3, heightLimit = new Vector2(3, 4) },
            };
            return data;
        }

        /// <summary>
        /// Pairs an enemy with its tier for a chapter's enemy list.
        /// </summary>
        private static EnemyTier Tier(EnemyType enemy, int tier) => new EnemyTier { enemy = enemy, tier = tier };
        /// <summary>
        /// chance is the share of the wave asked for this tier.
        /// </summary>
        private static AdventureLevelRule Rule(float chance, int tier) => new AdventureLevelRule { chance = chance, tier = tier };
        /// <summary>
        /// Both ends of enemyCount are the same, so the wave's size is fixed rather than drawn from
        /// a range.
        /// </summary>
        private static AdventureWave Wave(int count) => new AdventureWave { enemyCount = new Vector2Int(count, count) };

        [Fact]
        public void EnemyCountsPerTierTakeTheCeilingOfTheirChanceAndTheLastRuleTakesTheRest()
        {
            // 10 enemies: ceil(0.55 * 10) = 6 of tier 1, then the last rule (tier 2) takes the other 4.
            var spawns = Data(Wave(10), Rule(0.55f, 1), Rule(0.9f, 2)).GetEnemiesToSpawn(1, 0, 0).ToList();
            // Counting everything that is not Enemy3 covers tier 1, whether it drew Enemy1 or
            // Enemy2.
            Assert.Equal(6, spawns.Count(e => e != EnemyType.Enemy3));
            Assert.Equal(4, spawns.Count(e => e == EnemyType.Enemy3));

            // 1 enemy: the first rule asks for none and still gets one; the last rule gets none,
            // as nothing is left. A tier of one is this chapter's own enemy of the tier.
            Assert.Equal(new[] { EnemyType.Enemy2 }, Data(Wave(1), Rule(0f, 1), Rule(0f, 2)).GetEnemiesToSpawn(1, 0, 0));
        }

        [Fact]
        public void ATierOfOneDrawsThisChaptersNewEnemyAndLargerTiersDrawFromEarlierChaptersToo()
        {
            // Seed 3 fixes the draw sequence, so the 20 rounds below always see the same enemies.
            Random.InitState(3);
            var one = Data(Wave(1), Rule(1, 1));
            var many = Data(Wave(8), Rule(1, 1));
            // Sets keep only the distinct types drawn over all rounds.
            var drawnAlone = new HashSet<EnemyType>();
            var drawnInMany = new HashSet<EnemyType>();
            for (int i = 0; i < 20; i++)
            {
                drawnAlone.UnionWith(one.GetEnemiesToSpawn(1, 0, 0));
                drawnInMany.UnionWith(many.GetEnemiesToSpawn(1, 0, 0));
            }
            // In all 20 rounds a lone tier-1 enemy was this chapter's Enemy2 and never chapter 0's
            // Enemy1.
            Assert.Equal(new[] { EnemyType.Enemy2 }, drawnAlone);
            // HashSet order is not defined, so the set is sorted by enum value before it is
            // compared.
            Assert.Equal(new[] { EnemyType.Enemy1, EnemyType.Enemy2 }, drawnInMany.OrderBy(e => e));
        }

        [Fact]
        public void MiniBossesComeFromThisChaptersEnemiesOfEveryTier()
        {
            // Seed 5 makes the 30 draws of count and type repeat from run to run.
            Random.InitState(5);
            // With a miniBossCount of 2 to 3, both ends must turn up over the 30 rounds.
            var data = Data(new AdventureWave { isMiniBoss = true, miniBossCount = new Vector2Int(2, 3) }, Rule(1, 1));
            var counts = new HashSet<int>();
            var drawn = new HashSet<MiniBossType>();
            for (int i = 0; i < 30; i++)
            {
                var bosses = data.GetMiniBossesToSpawn(1, 0, 0).ToList();
                counts.Add(bosses.Count);
                drawn.UnionWith(bosses);
            }
            Assert.Equal(new[] { 2, 3 }, counts.OrderBy(c => c));
            // The rule asks only for tier 1, yet mini bosses come from both Enemy2 (tier 1) and
            // Enemy3 (tier 2); MiniBoss1 does not appear in these rounds.
            Assert.Equal(new[] { MiniBossType.MiniBoss2, MiniBossType.MiniBoss3 }, drawn.OrderBy(b => b));
            Assert.True(data.IsMiniBossWave(1, 0, 0));
        }

        [Fact]
        public void BossTypeHeightAndMeleeLookups()
        {
            // A boss wave carries its own bossType.
            var data = Data(new AdventureWave { isBoss = true, bossType = BossType.Boss1 }, Rule(1, 1));
            Assert.True(data.IsBossWave(1, 0, 0));
            Assert.Equal(BossType.Boss1, data.GetBossToSpawn(1, 0, 0));
            // The first setting of a type wins; a mini boss reads its paired enemy's setting.
            Assert.Equal(new Vector2(1, 2), data.GetHeightLimit(EnemyType.Enemy2));
            Assert.Equal(new Vector2(3, 4), data.GetHeightLimit(MiniBossType.MiniBoss3));
            Assert.True(data.IsMelee(MiniBossType.MiniBoss2));
            Assert.False(data.IsMelee(EnemyType.Enemy3));
            // Enemy9 has no setting, so its height limit is Vector2.zero and melee is false.
            Assert.Equal(Vector2.zero, data.GetHeightLimit(EnemyType.Enemy9));
            Assert.False(data.IsMelee(EnemyType.Enemy9));
        }

        [Fact]
        public void OutOfRangeChapterLevelOrWaveGivesTheDefaults()
        {
            // This wave sets type, time and count, so the defaults seen below come from the bad
            // indices and not from an empty wave.
            var data = Data(new AdventureWave { waveType = WaveType.Time, timeLimit = 30, enemyCount = new Vector2Int(3, 4) }, Rule(1, 1));
            Assert.Equal(WaveType.Time, data.GetWaveType(1, 0, 0));
            // The cases are: chapter 2, past the end; chapter -1, negative; level 1, past chapter
            // 1's single level; and wave 1, past the only wave.
            foreach (var (chapter, level, wave) in new[] { (2, 0, 0), (-1, 0, 0), (1, 1, 0), (1, 0, 1) })
            {
                Assert.Equal(WaveType.Normal, data.GetWaveType(chapter, level, wave));
                Assert.Equal(0f, data.GetTimeLimitOfWave(chapter, level, wave));
                Assert.Equal(Vector2Int.zero, data.GetEnemyCountOfWave(chapter, level, wave));
                Assert.False(data.IsMiniBossWave(chapter, level, wave));
            }
            // Counts are 0 for a missing chapter or level.
            Assert.Equal(0, data.GetLevelCount(2));
            Assert.Equal(0, data.GetWaveCount(1, 1));
            Assert.Equal(Vector3.zero, data.GetlevelPosition(1, 1));
            Assert.Equal(new Vector3(5, 1), data.GetlevelPosition(1, 0));
            // A missing chapter gives a scale of 1, while chapter 1 gives its own 2.
            Assert.Equal(1f, data.GetChapterScale(2));
            Assert.Equal(2f, data.GetChapterScale(1));
            Assert.Equal(string.Empty, data.GetChapterName(2));
            // An out-of-range level still gives Boss1 for the boss.
            Assert.Equal(BossType.Boss1, data.GetBossToSpawn(1, 1, 0));
            // Missing levels or chapters give empty spawn sequences rather than throwing.
            Assert.Empty(data.GetEnemiesToSpawn(1, 1, 0));
            Assert.Empty(data.GetMiniBossesToSpawn(2, 0, 0));
        }
    }
}
