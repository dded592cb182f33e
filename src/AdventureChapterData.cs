/*
 * A ScriptableObject asset that holds adventure-mode data: chapters made of levels made of waves,
 * per-enemy settings, camera info for three kinds of scene, prefab lists, icon sprites and revive
 * gem amounts. Most public getters take chapter, level and wave indices and resolve them through
 * GetChapter, GetLevel and GetWave, which log an error and return null on a bad index, so the
 * getter returns a default value instead. The spawn methods roll random counts from a wave's
 * inclusive ranges and pick enemy types from chapter enemy lists by tier. GetEnemiesToSpawn keeps
 * per-tier counts in a shared dictionary that each run overwrites, and ToConvert pairs mini boss
 * types with enemy types.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "New Adventure Chapter Data", menuName = "AdventureMode/Chapter Data")]
public class AdventureChapterData : ScriptableObject
{
    [Serializable]
    public class SceneInfo
    {
        public float zoom;
        public Vector4 bound;
    }

    [Serializable]
    public class EnemySetting
    {
        public EnemyType enemyType;
        public Vector2 heightLimit;
        public bool isMelee;
    }

    [Serializable]
    public class EnemyTier
    {
        public EnemyType enemy;
        /// <summary>
        /// The inspector keeps tier between 1 and MAX_TIER, and the spawn code matches chapter
        /// enemies to level rules by equal tier values.
        /// </summary>
        [Range(1, MAX_TIER)]
        public int tier = 1;
    }

    [Serializable]
    public class AdventureLevelRule
    {
        /// <summary>
        /// The share of a wave's enemy count given to this rule's tier, rounded up;
        /// GetEnemiesToSpawn ignores it for a level's last rule, which takes whatever the earlier
        /// rules left.
        /// </summary>
        [Range(0f, 1f)]
        public float chance;
        [Range(1, MAX_TIER)]
        public int tier = 1;
    }

    [Serializable]
    public class AdventureWave
    {
        public WaveType waveType;

        /// <summary>
        /// x is the minimum and y the maximum, both inclusive, for the random enemy count rolled in
        /// GetEnemiesToSpawn.
        /// </summary>
        public Vector2Int enemyCount;
        public float timeLimit;

        public bool isMiniBoss;
        /// <summary>
        /// Inclusive min and max for the number of mini bosses rolled in GetMiniBossesToSpawn.
        /// </summary>
        public Vector2Int miniBossCount;
        public bool isBoss;
        public BossType bossType;
    }

    [Serializable]
    public class AdventureLevel
    {
        public Vector3 levelPosition;
        /// <summary>
        /// Order matters: each rule takes its share in turn, and the last one receives all enemies
        /// still unassigned.
        /// </summary>
        public AdventureLevelRule[] rules;

        public AdventureWave[] waves;
    }

    [Serializable]
    public class AdventureChapter
    {
        public string name;
        public Sprite background;
        public int levelUnlock;
        /// <summary>
        /// The enemies this chapter adds; tier-wide picks also include the enemies of every earlier
        /// chapter in the array.
        /// </summary>
        public EnemyTier[] enemies;

        public AdventureLevel[] levels;
        [Range(0f, 10f)]
        public float scale;
    }

    public const int MAX_TIER = 4;

    /// <summary>
    /// GetReviveNumber reports the length of this array, and GetReviveGem reads one entry by revive
    /// number.
    /// </summary>
    [SerializeField]
    private int[] revives;

    [SerializeField]
    private AdventureChapter[] chapters;
    public AdventureChapter[] Chapters { get => chapters; set => chapters = value; }

    [SerializeField]
    private EnemySetting[] settings;
    public EnemySetting[] Settings { get => settings; set => settings = value; }

    [Header("Screen Info")]
    [SerializeField]
    private SceneInfo normalSceneInfo;
    [SerializeField]
    private SceneInfo minibossSceneInfo;
    [SerializeField]
    private SceneInfo bossSceneInfo;

    [Header("Data")]
    [SerializeField]
    private Enemy[] enemies;
    [SerializeField]
    private MiniBossController[] miniBosses;
    [SerializeField]
    private BossController[] bosses;
    /// <summary>
    /// Indexed directly by player id, so entry order must follow the ids.
    /// </summary>
    [SerializeField]
    private Sprite[] playerIcons;
    /// <summary>
    /// Indexed by the integer value of BossType, so entry order must follow the enum values.
    /// </summary>
    [SerializeField]
    private Sprite[] bossIcons;
    /// <summary>
    /// Indexed by the integer value of MiniBossType, in the same way as bossIcons.
    /// </summary>
    [SerializeField]
    private Sprite[] miniBossIcons;

    public int GetReviveNumber()
    {
        return revives.Length;
    }

    public int GetChapterCount()
    {
        return chapters.Length;
    }

    /// <summary>
    /// Returns 0 when the chapter index is out of range, after GetChapter logs the error.
    /// </summary>
    public int GetLevelCount(int chapter)
    {
        var ac = GetChapter(chapter);
        if (ac == null)
            return 0;

        return ac.levels.Length;
    }

    public int GetWaveCount(int chapter, int level)
    {
        var ac = GetChapter(chapter);
        if (ac == null)
            return 0;

        var l = GetLevel(ac, level);
        if (l == null)
            return 0;

        return l.waves.Length;
    }

    /// <summary>
    /// An out-of-range number logs an error and returns 0 rather than throwing.
    /// </summary>
    public int GetReviveGem(int number)
    {
        if (number < 0 || number >= revives.Length)
        {
            Debug.LogErrorFormat("Revives {0} no exits.", number);
            return 0;
        }

        return revives[number];
    }

    /// <summary>
    /// Maps tier to its enemy count and is rewritten on every enumeration of GetEnemiesToSpawn; if
    /// two rules share a tier, the later rule's count replaces the earlier one and both rules then
    /// read that value.
    /// </summary>
    private Dictionary<int, int> enemyCountOfTiers = new Dictionary<int, int>();
    private Dictionary<int, Vector2> chanceOfTiers = new Dictionary<int, Vector2>();
    public SceneInfo NormalSceneInfo => normalSceneInfo;

    public SceneInfo MiniBossSceneInfo => minibossSceneInfo;

    public SceneInfo BossSceneInfo => bossSceneInfo;

    /// <summary>
    /// Linear search; returns null when no prefab has the requested type.
    /// </summary>
    public Enemy GetEnemy(EnemyType enemyType)
    {

        foreach (var enemy in enemies)
        {
            if (enemy.EType == enemyType)
                return enemy;
        }

        return null;
    }

    public MiniBossController GetMiniBoss(MiniBossType miniBossType)
    {

        foreach (var miniBoss in miniBosses)
        {
            if (miniBoss.MiniBossType == miniBossType)
                return miniBoss;
        }

        return null;
    }

    public BossController GetBoss(BossType bossType)
    {

        foreach (var boss in bosses)
        {
            if (boss.BossType == bossType)
                return boss;
        }

        return null;
    }

    /// <summary>
    /// Returns Vector3.zero when the chapter or level index is invalid.
    /// </summary>
    public Vector3 GetlevelPosition(int chapter, int level)
    {
        var ac = GetChapter(chapter);
        if (ac != null)
        {
            var l = GetLevel(ac, level);
            if (l != null)
                return l.levelPosition;
        }
        return Vector3.zero;
    }

    public Sprite GetPlayerIcon(int playerID)
    {
        if (playerID < 0 || playerID >= playerIcons.Length)
        {
            Debug.LogErrorFormat("Icon for player {0} no found.", playerID);
            return null;
        }

        return playerIcons[playerID];
    }

    public Sprite GetBossIcon(BossType bossType)
    {
        // Convert.ToInt32 on an enum gives its underlying integer value, which is then used as the
        // array index.
        var bID = Convert.ToInt32(bossType);
        if (bID < 0 || bID >= bossIcons.Length)
        {
            Debug.LogErrorFormat("Icon for boss {0} no found.", bossType);
            return null;
        }

        return bossIcons[bID];
    }

    public Sprite GetMiniBossIcon(MiniBossType miniBossType)
    {
        var mbID = Convert.ToInt32(miniBossType);
        if (mbID < 0 || mbID >= miniBossIcons.Length)
        {
            Debug.LogErrorFormat("Icon for mini boss {0} no found.", miniBossType);
            return null;
        }

        return miniBossIcons[mbID];
    }

    /// <summary>
    /// A missing chapter gives a scale of 1 rather than 0.
    /// </summary>
    public float GetChapterScale(int chapter)
    {
        var ac = GetChapter(chapter);
        if (ac != null)
            return ac.scale;

        return 1;
    }

    public string GetChapterName(int chapter)
    {
        var ac = GetChapter(chapter);
        if (ac != null)
            return ac.name;

        return string.Empty;
    }

    public int GetLevelUnlock(int chapter)
    {
        var ac = GetChapter(chapter);
        if (ac != null)
            return ac.levelUnlock;

        return 0;
    }

    public Sprite GetChapterBackground(int chapter)
    {
        var ac = GetChapter(chapter);
        if (ac != null)
            return ac.background;

        return null;
    }

    /// <summary>
    /// Falls back to WaveType.Normal when any of the three indices is invalid.
    /// </summary>
    public WaveType GetWaveType(int chapter, int level, int wave)
    {
        var ac = GetChapter(chapter);
        if (ac != null)
        {
            var l = GetLevel(ac, level);
            if (l != null)
            {
                var w = GetWave(l, wave);
                if (w != null)
                    return w.waveType;
            }
        }
        return WaveType.Normal;
    }

    public Vector2Int GetEnemyCountOfWave(int chapter, int level, int wave)
    {
        var ac = GetChapter(chapter);
        if (ac != null)
        {
            var l = GetLevel(ac, level);
            if (l != null)
            {
                var w = GetWave(l, wave);
                if (w != null)
                    return w.enemyCount;
            }
        }
        return Vector2Int.zero;
    }

    public Vector2Int GetMiniBossCountOfWave(int chapter, int level, int wave)
    {
        var ac = GetChapter(chapter);
        if (ac != null)
        {
            var l = GetLevel(ac, level);
            if (l != null)
            {
                var w = GetWave(l, wave);
                if (w != null)
                    return w.miniBossCount;
            }
        }
        return Vector2Int.zero;
    }

    public float GetTimeLimitOfWave(int chapter, int level, int wave)
    {
        var ac = GetChapter(chapter);
        if (ac != null)
        {
            var l = GetLevel(ac, level);
            if (l != null)
            {
                var w = GetWave(l, wave);
                if (w != null)
                    return w.timeLimit;
            }
        }
        return 0;
    }

    public bool IsMiniBossWave(int chapter, int level, int wave)
    {
        var ac = GetChapter(chapter);
        if (ac != null)
        {
            var l = GetLevel(ac, level);
            if (l != null)
            {
                var w = GetWave(l, wave);
                if (w != null)
                    return w.isMiniBoss;
            }
        }
        return false;
    }

    public bool IsBossWave(int chapter, int level, int wave)
    {
        var ac = GetChapter(chapter);
        if (ac != null)
        {
            var l = GetLevel(ac, level);
            if (l != null)
            {
                var w = GetWave(l, wave);
                if (w != null)
                    return w.isBoss;
            }
        }
        return false;
    }

    /// <summary>
    /// The first setting with a matching type wins; Vector2.zero when none matches.
    /// </summary>
    public Vector2 GetHeightLimit(EnemyType enemyType)
    {
        foreach (var setting in settings)
        {
            if (setting.enemyType == enemyType)
                return setting.heightLimit;
        }

        return Vector2.zero;
    }

    /// <summary>
    /// A mini boss uses the setting of its paired enemy type from ToConvert.
    /// </summary>
    public Vector2 GetHeightLimit(MiniBossType miniBossType)
    {
        return GetHeightLimit(ToConvert(miniBossType));
    }

    public bool IsMelee(EnemyType enemyType)
    {
        foreach (var setting in settings)
        {
            if (setting.enemyType == enemyType)
                return setting.isMelee;
        }

        return false;
    }

    public bool IsMelee(MiniBossType miniBossType)
    {
        return IsMelee(ToConvert(miniBossType));
    }

    
    /// <summary>
    /// A lazy iterator: nothing runs until it is enumerated, and each enumeration rolls new random
    /// values and rewrites enemyCountOfTiers. It yields nothing for a bad chapter or level index.
    /// </summary>
    public IEnumerable<EnemyType> GetEnemiesToSpawn(int chapter, int level, int wave)
    {
        //chapters to enemies
        var ac = GetChapter(chapter);
        if (ac != null)
        {
            var l = GetLevel(ac, level);
            if (l != null)
            {
                var w = GetWave(l, wave);

                // The integer Random.Range excludes its maximum, so adding 1 makes y reachable; a
                // range of (3, 5) gives 3, 4 or 5.
                var enemyCount = UnityEngine.Random.Range(w.enemyCount.x, w.enemyCount.y + 1);

                var remaining = enemyCount;
                for (int i = 0; i < l.rules.Length; i++)
                {
                    var lr = l.rules[i];
                    //chance for a tier level
                    var eCountInTier = 0;

                    // With 5 enemies and chances 0.3, 0.3 and 0.4, the first rule gets ceil(1.5) =
                    // 2, the second 2, and the last takes the remaining 1; with 2 enemies the
                    // first two rules take 1 each and the third gets 0.
                    if (i == l.rules.Length - 1)
                        eCountInTier = remaining;
                    else
                        eCountInTier = Mathf.CeilToInt(lr.chance * enemyCount);

                    // Every rule gets at least one enemy while any is unassigned, and never more
                    // than is still unassigned at that point.
                    eCountInTier = Mathf.Clamp(eCountInTier, Mathf.Min(1, remaining), remaining);

                    remaining -= eCountInTier;

                    enemyCountOfTiers[lr.tier] = eCountInTier;
                }

                // The second pass turns each tier count into concrete enemy types, yielding them
                // in rule order.
                foreach (var lr in l.rules)
                {
                    var enemyCountOfTier = enemyCountOfTiers[lr.tier];

                    //spawn new enemy when enemy count in tier is 1
                    if(enemyCountOfTier == 1 && HasNewEnemy(ac, lr.tier))
                    {
                        // A tier with exactly one enemy draws only from the enemies this chapter
                        // adds at that tier; HasNewEnemy has already confirmed that this list is
                        // not empty.
                        var newEnemies = GetNewEnemies(ac, lr.tier);

                        var randomIndex = UnityEngine.Random.Range(0, newEnemies.Count);
                        yield return newEnemies[randomIndex];
                    }
                    else
                    {
                        // Otherwise each enemy is drawn independently, with repeats allowed, from
                        // the pool of this chapter and all earlier chapters.
                        var enemies = GetAllEnemies(ac, lr.tier);
                        for (int i = 0; i < enemyCountOfTier; i++)
                        {
                            var randomIndex = UnityEngine.Random.Range(0, enemies.Count);
                            yield return enemies[randomIndex];
                        }
                    }                   
                }
            }
        }
    }

    /// <summary>
    /// The candidates are every enemy this chapter adds, of any tier, converted to mini boss types.
    /// A type listed twice in the chapter is twice as likely to be picked.
    /// </summary>
    public IEnumerable<MiniBossType> GetMiniBossesToSpawn(int chapter, int level, int wave)
    {
        var ac = GetChapter(chapter);
        if (ac != null)
        {
            var l = GetLevel(ac, level);
            if (l != null)
            {
                var w = GetWave(l, wave);

                //convert
                var newEnemies = GetNewEnemies(ac);
                var newMiniBosses = new List<MiniBossType>(newEnemies.Count);
                for(int i = 0; i < newEnemies.Count; i++)
                {
                    newMiniBosses.Add(ToConvert(newEnemies[i]));
                }

                // Inclusive roll, in the same way as the enemy count: Range(x, y + 1).
                var miniBossCount = UnityEngine.Random.Range(w.miniBossCount.x, w.miniBossCount.y + 1);

                for (int i = 0; i < miniBossCount; i++)
                {
                    var randomIndex = UnityEngine.Random.Range(0, newMiniBosses.Count);
                    yield return newMiniBosses[randomIndex];
                }
            }
        }
    }

    /// <summary>
    /// Reads the wave's bossType whether or not isBoss is set, and returns BossType.Boss1 when the
    /// chapter or level index is invalid.
    /// </summary>
    public BossType GetBossToSpawn(int chapter, int level, int wave)
    {                      
        var ac = GetChapter(chapter);
        if (ac != null)
        {
            var l = GetLevel(ac, level);
            if (l != null)
            {
                var w = GetWave(l, wave);
                return w.bossType;
            }
        }

        return BossType.Boss1;
    }

    /// <summary>
    /// Bounds-checked index lookup; an out-of-range index logs an error and returns null, and
    /// callers turn that into their defaults.
    /// </summary>
    private AdventureChapter GetChapter(int chapter)
    {
        if (chapter < 0 || chapter >= chapters.Length)
        {
            Debug.LogErrorFormat("Chapter {0} no exits.", chapter);
            return null;
        }

        return chapters[chapter];
    }

    /// <summary>
    /// Matches on the name field with ordinal string equality, returning the first chapter that
    /// matches or logging an error and returning null.
    /// </summary>
    private AdventureChapter GetChapter(string name)
    {
        foreach(var ac in chapters)
        {
            if(ac.name == name)
            {
                return ac;
            }
        }
        Debug.LogErrorFormat("Chapter {0} no exits.", name);
        return null;
    }

    /// <summary>
    /// A null chapter returns null without logging, so only the failure that actually occurred is
    /// reported, whether chapter or level.
    /// </summary>
    private AdventureLevel GetLevel(AdventureChapter chapter, int level)
    {
        if(chapter != null)
        {
            if (level < 0 || level >= chapter.levels.Length)
            {
                Debug.LogErrorFormat("Level {0} no exits.", level);
                return null;
            }

            return chapter.levels[level];
        }

        return null;
    }

    /// <summary>
    /// Like GetLevel, it stays silent for a null level and logs only an out-of-range wave index.
    /// </summary>
    private AdventureWave GetWave(AdventureLevel level, int wave)
    {
        if (level != null)
        {
            if (wave < 0 || wave >= level.waves.Length)
            {
                Debug.LogErrorFormat("Wave {0} no exits.", wave);
                return null;
            }

            return level.waves[wave];
        }
        return null;
    }

    /// <summary>
    /// Builds a cumulative pool of the matching-tier enemies from chapter 0 through the given
    /// chapter. An enemy listed in several chapters appears several times, which raises its odds. A
    /// chapter not found in the array falls back to its own list.
    /// </summary>
    private List<EnemyType> GetAllEnemies(AdventureChapter chapter, int tier)
    {
        List<EnemyType> enemies = new List<EnemyType>();

        // The match uses reference equality, so the chapter must be the same instance that is
        // stored in chapters.
        var chapterIndex = GetIndexOfChapter(chapter);
        if (chapterIndex != -1)
        {
            for (int i = 0; i <= chapterIndex; i++)
            {
                foreach (var et in chapters[i].enemies)
                {
                    if (et.tier == tier) enemies.Add(et.enemy);
                }
            }
        }
        else
        {
            Debug.LogErrorFormat("Chapter {0} no exits.", chapterIndex);

            foreach (var et in chapter.enemies)
            {
                if (et.tier == tier) enemies.Add(et.enemy);
            }
        }

        return enemies;
    }

    /// <summary>
    /// Only the given chapter's own enemies of this tier, without the earlier chapters that
    /// GetAllEnemies adds.
    /// </summary>
    private List<EnemyType> GetNewEnemies(AdventureChapter chapter, int tier)
    {
        List<EnemyType> newEnemies = new List<EnemyType>();
        foreach (var et in chapter.enemies)
        {
            if (et.tier == tier) newEnemies.Add(et.enemy);
        }

        return newEnemies;
    }

    /// <summary>
    /// Every enemy the chapter lists, in order, regardless of tier and keeping duplicates.
    /// </summary>
    private List<EnemyType> GetNewEnemies(AdventureChapter chapter)
    {
        List<EnemyType> newEnemies = new List<EnemyType>();
        foreach (var et in chapter.enemies)
        {
            newEnemies.Add(et.enemy);
        }

        return newEnemies;
    }

    /// <summary>
    /// True as soon as the chapter lists one enemy of the tier, so the single-enemy branch never
    /// picks from an empty list.
    /// </summary>
    private bool HasNewEnemy(AdventureChapter chapter, int tier)
    {
        foreach (var et in chapter.enemies)
        {
            if (et.tier == tier) return true;
        }

        return false;
    }

    private int GetIndexOfChapter(AdventureChapter chapter)
    {
        for (int i = 0; i < chapters.Length; i++)
        {
            if (chapters[i] == chapter)
                return i;
        }
        return -1;
    }

    /// <summary>
    /// Pairs MiniBossN with EnemyN for N from 1 to 14; any other value maps to Enemy1.
    /// </summary>
    public EnemyType ToConvert(MiniBossType miniBossType)
    {
        switch (miniBossType)
        {
            case MiniBossType.MiniBoss1:
                return EnemyType.Enemy1;
            case MiniBossType.MiniBoss2:
                return EnemyType.Enemy2;
            case MiniBossType.MiniBoss3:
                return EnemyType.Enemy3;
            case MiniBossType.MiniBoss4:
                return EnemyType.Enemy4;
            case MiniBossType.MiniBoss5:
                return EnemyType.Enemy5;
            case MiniBossType.MiniBoss6:
                return EnemyType.Enemy6;
            case MiniBossType.MiniBoss7:
                return EnemyType.Enemy7;
            case MiniBossType.MiniBoss8:
                return EnemyType.Enemy8;
            case MiniBossType.MiniBoss9:
                return EnemyType.Enemy9;
            case MiniBossType.MiniBoss10:
                return EnemyType.Enemy10;
            case MiniBossType.MiniBoss11:
                return EnemyType.Enemy11;
            case MiniBossType.MiniBoss12:
                return EnemyType.Enemy12;
            case MiniBossType.MiniBoss13:
                return EnemyType.Enemy13;
            case MiniBossType.MiniBoss14:
                return EnemyType.Enemy14;
            default:
                return EnemyType.Enemy1;
        }
    }

    /// <summary>
    /// Inverse of the mapping above for Enemy1 to Enemy14; any other value maps to MiniBoss1.
    /// </summary>
    public MiniBossType ToConvert(EnemyType enemyType)
    {
        switch (enemyType)
        {
            case EnemyType.Enemy1:
                return MiniBossType.MiniBoss1;
            case EnemyType.Enemy2:
                return MiniBossType.MiniBoss2;
            case EnemyType.Enemy3:
                return MiniBossType.MiniBoss3;
            case EnemyType.Enemy4:
                return MiniBossType.MiniBoss4;
            case EnemyType.Enemy5:
                return MiniBossType.MiniBoss5;
            case EnemyType.Enemy6:
                return MiniBossType.MiniBoss6;
            case EnemyType.Enemy7:
                return MiniBossType.MiniBoss7;
            case EnemyType.Enemy8:
                return MiniBossType.MiniBoss8;
            case EnemyType.Enemy9:
                return MiniBossType.MiniBoss9;
            case EnemyType.Enemy10:
                return MiniBossType.MiniBoss10;
            case EnemyType.Enemy11:
                return MiniBossType.MiniBoss11;
            case EnemyType.Enemy12:
                return MiniBossType.MiniBoss12;
            case EnemyType.Enemy13:
                return MiniBossType.MiniBoss13;
            case EnemyType.Enemy14:
                return MiniBossType.MiniBoss14;
            default:
                return MiniBossType.MiniBoss1;
        }
    }
}
