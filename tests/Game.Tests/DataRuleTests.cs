using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DataRuleTests : EngineTest
    {
        class Target : IDamageable
        {
            public float Armor { get { return 5; } }
            public float CurrentHp { get { return 50; } }
            public float MaxHP { get { return 200; } }
        }

        static float Damage(DamageType type, float damage)
        {
            return new DamageInfo(type, damage, false, false, null).CalulatorDamage(new Target());
        }

        [Fact]
        public void CalulatorDamageFollowsDamageType()
        {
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
            Assert.Equal(7, conv.GetConvertedLevel(1, 3).newLevel);
            Assert.Null(conv.GetConvertedLevel(5, 3));
            Assert.Null(conv.GetConvertedLevel(1, 4));
        }

        [Fact]
        public void TowerInfoUpgradesAllLevelsAndClonesApart()
        {
            var tower = new TowerInfo(1, true, 2, 3, 1);
            var copy = tower.Clone();
            tower.Upgrade();
            Assert.Equal(new[] { 3, 4, 2 }, new[] { tower.HpLevel, tower.DamLevel, tower.FirerateLevel });
            Assert.Equal(new[] { 2, 3, 1 }, new[] { copy.HpLevel, copy.DamLevel, copy.FirerateLevel });
            Assert.True(copy.Unlocked);
        }
    }
}
