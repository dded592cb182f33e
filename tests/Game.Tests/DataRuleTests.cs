/*
 * Checks plain data rules: damage per DamageType against a boss, level lookup in a JSON-filled
 * PlayerDataConverter, TowerInfo upgrade and clone, and BasePackData time defaults.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DataRuleTests : EngineTest
    {
        /// <summary>
        /// Each call builds a fresh boss with armor 5 and 50 of 200 hp, so the damage types differ
        /// only by formula.
        /// </summary>
        static float Damage(DamageType type, float damage)
        {
            var boss = new GameObject("Boss").AddComponent<BossController>();
            boss.Armor = 5;
            boss.CurrentHp = 50;
            boss.MaxHP = 200;
            return new DamageInfo(type, damage, false, false, null).CalulatorDamage(boss);
        }

        [Fact]
        public void CalulatorDamageFollowsDamageType()
        {
            // Flat subtracts armor, 20 - 5 = 15, and 3 floors at 0. The percent types multiply
            // current hp (0.1 × 50 = 5) or max hp (0.1 × 200 = 20). Standard passes 20 through
            // without armor.
            Assert.Equal(15f, Damage(DamageType.Flat, 20));
            Assert.Equal(0f, Damage(DamageType.Flat, 3));
            Assert.Equal(5f, Damage(DamageType.PercentCurHP, 0.1f), 4);
            Assert.Equal(20f, Damage(DamageType.PercentMaxHP, 0.1f), 4);
            Assert.Equal(20f, Damage(DamageType.Standard, 20));
        }

        [Fact]
        public void PlayerDataConverterFindsNewLevel()
        {
            var conv = ScriptableObject.CreateInstance<PlayerDataConverter>();
            JsonUtility.FromJsonOverwrite("{\"Datas\":[{\"id\":1,\"levels\":[{\"oldLevel\":3,\"newLevel\":7}]}," +
                "{\"id\":2,\"levels\":[]}]}", conv);
            // A hit needs both the id and the old level to be present; either one missing gives
            // null.
            Assert.Equal(7, conv.GetConvertedLevel(1, 3).newLevel);
            Assert.Null(conv.GetConvertedLevel(5, 3));
            Assert.Null(conv.GetConvertedLevel(1, 4));
        }

        [Fact]
        public void TowerInfoUpgradesAllLevelsAndClonesApart()
        {
            var tower = new TowerInfo(1, true, 2, 3, 1);
            var copy = tower.Clone();
            // Upgrade raises all three levels by one, while the clone taken before keeps 2, 3 and
            // 1.
            tower.Upgrade();
            Assert.Equal(new[] { 3, 4, 2 }, new[] { tower.HpLevel, tower.DamLevel, tower.FirerateLevel });
            Assert.Equal(new[] { 2, 3, 1 }, new[] { copy.HpLevel, copy.DamLevel, copy.FirerateLevel });
            Assert.True(copy.Unlocked);
        }

        [Fact]
        public void BasePackDataTimesDefaultToAnOpenWindow()
        {
            var pack = new BasePackData();
            JsonUtility.FromJsonOverwrite("{\"endTime\":\"2030-01-01\"}", pack);
            // The defaults are DateTime.ToString results, so their text follows the current
            // culture.
            Assert.Equal(System.DateTime.MinValue.ToString(), pack.OpenTime);
            Assert.Equal("2030-01-01", pack.EndTime);
            Assert.Equal(System.DateTime.MaxValue.ToString(), new BasePackData().EndTime);
        }
    }
}
