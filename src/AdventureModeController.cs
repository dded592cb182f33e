/*
 * Runs an adventure chapter as a chain of levels, each level a chain of waves read from the
 * AdventureChapterData asset. StartAdventureMode loads the chapter map, either resumes a saved run
 * or starts a fresh one, and places the player. Entering the box trigger starts the StartLevel
 * coroutine, which shows a caption, runs each wave through StartWave and ends in FinishLevel.
 * FinishLevel either records the chapter as cleared or places the teleporter, whose trigger moves
 * play to the next level through DelayTeleport. The levelStarted flag keeps a level from starting
 * twice, and OnDestroy writes preferences so an interrupted run can resume at its level with its
 * remaining HP.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Sydelio.Common;
using Com.LuisPedroFonseca.ProCamera2D;
using TMPro;
using UnityEngine;

public class AdventureModeController : Sydelio.Common.Singleton<AdventureModeController>
{
    /// <summary>
    /// Source of every level, wave, enemy, icon and camera-bound query made by this controller.
    /// </summary>
    [SerializeField]
    private AdventureChapterData data;
    /// <summary>
    /// Mask for the downward raycasts that find ground under spawn points, for appear effects and
    /// for the teleporter.
    /// </summary>
    [SerializeField]
    private LayerMask groundLayer;

    [SerializeField]
    private TextMeshProUGUI contentText;
    [SerializeField]
    private TextMeshProUGUI timer;

    /// <summary>
    /// Its enter event starts the current level, at most once per level because of levelStarted.
    /// </summary>
    [SerializeField]
    private ColliderTriggerEnter boxTrigger;

    /// <summary>
    /// Receives the zoom of the active scene info each time SetLimit runs.
    /// </summary>
    [SerializeField]
    private ProCamera2DTriggerZoom triggerZoom;

    /// <summary>
    /// Subscribed in OnAwake; hidden by ClearObjects and when a teleport completes, shown again by
    /// FinishLevel.
    /// </summary>
    [SerializeField]
    private Teleporter teleporter;

    /// <summary>
    /// Shown by LoadObjects and LoadLimit, hidden by ClearObjects and ClearLimit.
    /// </summary>
    [SerializeField]
    private Transform triggerParent;
    [SerializeField]
    private Transform backgroundParent;
    [SerializeField]
    private Transform mapParent;
    [SerializeField]
    private Transform objectParent;

    [SerializeField]
    private Transform playerSpawnPos;

    /// <summary>
    /// The teleporter lands on ground found up to 50 units below this point, or at the world origin
    /// if the ray hits nothing.
    /// </summary>
    [SerializeField]
    private Transform teleportSpawnPos;

    /// <summary>
    /// Captions start here and slide vertically to the height of contentPos.
    /// </summary>
    [SerializeField]
    private Transform contentSpawnPos;
    [SerializeField]
    private Transform contentPos;

    /// <summary>
    /// -1 means no refill countdown is running; in a timed wave with no enemies left it is set to
    /// 1, then counts down by frame time and triggers a refill at zero.
    /// </summary>
    private float spawnTimeDelay = -1f;

    private GameObject teleportEffect;


    private WaveType currentWaveType;
    /// <summary>
    /// Set when a level's coroutine begins; cleared by StartAdventureMode and by a finished
    /// teleport, so the box trigger can start the next level.
    /// </summary>
    private bool levelStarted;

    public bool IsPlaying
    {
        get;
        private set;
    }

    public int CurrentChapter
    {
        get;
        private set;
    }

    public int CurrentLevel
    {
        get;
        private set;
    }

    public int CurrentWave
    {
        get;
        private set;
    }

    /// <summary>
    /// Recomputed from data on each read, so it follows any change to CurrentChapter.
    /// </summary>
    private int CurrentMaxLevel
    {
        get
        {
            return Data.GetLevelCount(CurrentChapter);
        }
    }

    private int CurrentMaxWave
    {
        get
        {
            return Data.GetWaveCount(CurrentChapter, CurrentLevel);
        }
    }
    public AdventureChapterData Data
    {
        get
        {
            return data;
        }
    }

    /// <summary>
    /// Both handlers stay subscribed for the controller's lifetime; the triggers decide by layer
    /// which colliders reach them.
    /// </summary>
    public override void OnAwake()
    {
        boxTrigger.onTriggerEnter += BoxTrigger_OnTriggerEnter;
        teleporter.onTriggerEnter += Teleporter_onTriggerEnter;
    }

    private void Teleporter_onTriggerEnter(Collider2D collider2D)
    {
        StartCoroutine(DelayTeleport(collider2D));
    }

    /// <summary>
    /// Thoát game khi đang chơy adventure, set save để còn chơi continue
    /// </summary>
    protected override void OnDestroy()
    {
        // Progress is saved only when a run is in progress, the player is alive and the level is
        // past the first; the quit flag is written either way, so ending on level 0 clears any
        // earlier resume point.
        bool isSaveData = IsPlaying && PlayerController.Instance.IsLive && CurrentLevel > 0;
        PrefData.SetQuitAdventureWhenPlaying(CurrentChapter, isSaveData);
        if (isSaveData)
        {
            PrefData.SetQuitAdventureLevel(CurrentChapter, CurrentLevel);
            PrefData.PlayerHPRemainingInAdventureMode = PlayerController.Instance.PlayerHp;

            GamePopup.CheckBestScore();
        }

        base.OnDestroy();
    }

    private void BoxTrigger_OnTriggerEnter(Collider2D collider2D)
    {
        // Repeated entries while a level runs are ignored until levelStarted is cleared.
        if (levelStarted)
        {
            return;
        }
        levelStarted = true;
        // Resets the wave index before the level coroutine begins; StartLevel sets it again for
        // each wave.
        SetWave(0);

        StartCoroutine(StartLevel());
    }

    /// <summary>
    /// An out-of-range chapter logs an error and leaves CurrentChapter and CurrentLevel unchanged;
    /// otherwise SetLevel may roll into the next chapter.
    /// </summary>
    public void SetChapter(int chapter, int level = 0)
    {
        if (chapter < 0 || chapter >= data.GetChapterCount())
        {
            Debug.LogErrorFormat("Chapter {0} no exits.", chapter);
            return;
        }
        CurrentChapter = chapter;
        SetLevel(level);
    }

    public void ReplayAdvetureMode()
    {
        // FinishAdventureMode clears the quit flag, so StartAdventureMode takes the fresh-start
        // branch and refills the revive count before HP is topped up here.
        FinishAdventureMode();
        SetChapter(CurrentChapter, 0);

        StartAdventureMode();
        PlayerController.Instance.AddFullHp(false);

    }

    public void StartAdventureMode()
    {
        // LoadMap picks the child matching CurrentChapter, so the chapter must be set with
        // SetChapter before this call.
        LoadMap();
        LoadObjects();
        LoadLimit();

        levelStarted = false;
        IsPlaying = true;
        // Per-run counters restart at zero, and the enemy count must be zero for the first normal
        // wave to wait correctly.
        GameController.NumberOfEnermyOfWave = 0;
        GameController.Score = 0;

        PlayerController.Instance.InitPlayerInfor(0);

        // The resume flag is cleared at once, so the next start is fresh unless OnDestroy saves
        // again. On resume, HP and level come from preferences and the revive count is kept as
        // saved; a fresh start refills revives from the data.
        if (PrefData.GetQuitAdventureWhenPlaying(CurrentChapter))
        {
            PrefData.SetQuitAdventureWhenPlaying(CurrentChapter, false);
            PlayerController.Instance.PlayerHp = PrefData.PlayerHPRemainingInAdventureMode;
            SetChapter(CurrentChapter, PrefData.GetQuitAdventureLevel(CurrentChapter));
        }
        else
        {
            PrefData.NumberReviveLeftInAdventureMode = Data.GetReviveNumber();
            SetChapter(CurrentChapter, 0);
        }

        // The background variant follows the level the run starts at, the saved one on a resume.
        LoadBackground();
        PageManager.Instance.GamePage.UpdateHpWithoutDelay(PlayerController.Instance.PlayerHp / PlayerController.Instance.PlayerMaxHp);
        // Applies camera bounds for the level chosen above, before the player is placed.
        SetLimit();

        PlayerController.Instance.gameObject.SetActive(true);
        ResetPlayerPosition();
    }

    public void FinishAdventureMode()
    {
        // Stopping this controller's coroutines first ends any level, wave or spawn sequence
        // before the scene parts they use are hidden and the enemies and bullets are despawned.
        StopAllCoroutines();

        IsPlaying = false;
        PageManager.Instance.BeforeFight.Hide();
        PageManager.Instance.GamePopup.Hide();
        PrefData.SetQuitAdventureWhenPlaying(CurrentChapter, false);

        ClearBackground();
        ClearMap();
        ClearObjects();
        ClearLimit();
        EnemyManager.Instance.DespawnAllEnemies();
        EnemyManager.Instance.DespawnAllBullets();
    }

    public void ContinueAdvetureMode()
    {
        // Spends one revive and returns the player to spawn; the wave coroutines are not
        // restarted.
        PrefData.NumberReviveLeftInAdventureMode--;
        ResetPlayerPosition();
    }

    private void OnStartLevel()
    {
        if(levelStarted)
        {
            return;
        }
        levelStarted = true;
        SetWave(0);
        StartCoroutine(StartLevel());
    }

    private IEnumerator StartLevel()
    {
        Debug.Log("Start LV " + (CurrentLevel + 1));
        string levelStr = string.Format("{0} {1}", I2.Loc.LocalizationManager.GetTranslation("LEVEL"), (CurrentLevel + 1));
        yield return StartCoroutine(ShowContent(levelStr));

        // CurrentMaxWave is read again on each pass; a level with 3 waves runs waves 0, 1 and 2,
        // each awaited in turn, before FinishLevel.
        for (int i = 0; i < CurrentMaxWave; i++)
        {
            SetWave(i);
            yield return StartCoroutine(StartWave());
        }


        yield return StartCoroutine(FinishLevel());
    }

    private IEnumerator FinishLevel()
    {
        //Hoàn thành tất cả level, kết thúc adventure
        if (CurrentLevel >= CurrentMaxLevel - 1)
        {
            // Clamped to the chapter count, so finishing the last chapter gives a value one past
            // the last chapter index and never more; replaying an earlier chapter keeps the progress.
            PrefData.ChapterUnlockedInAdventureMode = Mathf.Max(PrefData.ChapterUnlockedInAdventureMode, Mathf.Clamp(CurrentChapter + 1, 0, data.GetChapterCount()));
            PageManager.Instance.GamePopup.SetComplete();
        }
        else
        {
            // The teleporter is shown only after a jump-in effect and the shared half-second
            // teleport wait.
            Vector3 teleportPos = Vector3.zero;
            RaycastHit2D hit = Physics2D.Raycast(teleportSpawnPos.position, Vector2.down, 50, groundLayer);
            if (hit.collider != null)
            {
                teleportPos = hit.point;
            }

            var effect = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.jumpIn);
            effect.position = teleportPos;
            yield return Teleporter.waitTeleport;
            teleporter.gameObject.SetActive(true);

            // Leaves the teleporter interactable at its new position, so the player entering it
            // leads to DelayTeleport.
            teleporter.interactable = false;
            teleporter.transform.position = teleportPos;
            teleporter.interactable = true;
        }
    }

    private IEnumerator StartWave()
    {
        Debug.Log("Start WAVE " + (CurrentWave + 1));

        // Bounds are applied again on every wave because boss and mini-boss waves use their own
        // scene info.
        SetLimit();
        bool isBossWave = data.IsBossWave(CurrentChapter, CurrentLevel, CurrentWave);
        bool isMiniBossWave = data.IsMiniBossWave(CurrentChapter, CurrentLevel, CurrentWave);
        string waveStr = null;

        // A boss wave takes the boss caption even if it is also a mini-boss wave; only the normal
        // caption is translated, with a 1-based wave number.
        if (isBossWave)
        {
            waveStr = "BOSS";
        }
        else if (isMiniBossWave)
        {
            waveStr = "MINI BOSS";
        }
        else
        {
            waveStr = string.Format("{0} {1}", I2.Loc.LocalizationManager.GetTranslation("WAVE"), (CurrentWave + 1));
        }

        yield return StartCoroutine(ShowContent(waveStr));

        yield return StartCoroutine(SpawnEnemiesOfWave());

        // The countdown text is visible only during timed waves.
        WaveType waveType = data.GetWaveType(CurrentChapter, CurrentLevel, CurrentWave);
        timer.gameObject.SetActive(waveType == WaveType.Time);

        switch (waveType)
        {
            // A normal wave waits a frame at a time until the live-enemy count drops to zero or
            // below.
            case WaveType.Normal:
                while (GameController.NumberOfEnermyOfWave > 0)
                {
                    yield return null;
                }
                break;
            // A timed wave lasts its full time limit whatever is killed; each time the field is
            // cleared it is refilled after a one-second pause.
            case WaveType.Time:
                {
                    float timeLimit = data.GetTimeLimitOfWave(CurrentChapter, CurrentLevel, CurrentWave);
                    float timeLeft = timeLimit;

                    while (timeLeft >= 0)
                    {
                        timeLeft -= Time.deltaTime;

                        // Rounded up to whole seconds: 75.3 s left gives 76 and shows 01:16, and a
                        // value just below zero gives 0 and shows 00:00.
                        int timeLeftSec = Mathf.CeilToInt(timeLeft);
                        int min = timeLeftSec / 60;
                        int sec = timeLeftSec - min * 60;
                        timer.text = string.Format("{0:00}:{1:00}", min, sec);

                        if (GameController.NumberOfEnermyOfWave <= 0)
                        {
                            // The first frame with no enemies only arms the countdown; later
                            // frames subtract frame time from it.
                            if (spawnTimeDelay == -1f)
                            {
                                spawnTimeDelay = 1f;
                            }
                            else
                            {
                                spawnTimeDelay -= Time.deltaTime;
                            }

                            if (spawnTimeDelay <= 0)
                            {
                                spawnTimeDelay = -1f;
                                // timeLeft only changes inside this loop, so the countdown pauses
                                // while the refill coroutine runs.
                                yield return StartCoroutine(SpawnEnemiesOfWave());
                            }
                        }

                        yield return null;
                    }
                    // When time runs out, remaining enemies are removed and the count is zeroed so
                    // the next wave starts from an empty field.
                    EnemyManager.Instance.EnemySpawner.DespawnAll();
                    GameController.NumberOfEnermyOfWave = 0;
                }
               

                break;
        }

        yield return StartCoroutine(FinishWave());
    }

    private IEnumerator FinishWave()
    {
        // After a one-second pause, a mini-boss wave refills the player's HP, animates the bar up
        // from the old percentage and waits a further GameConfig.WaitForSeconds3.
        yield return GameConfig.WaitForSeconds1;
        if (data.IsMiniBossWave(CurrentChapter, CurrentLevel, CurrentWave))
        {
            float oldHpPercent = PlayerController.Instance.PlayerHp / PlayerController.Instance.PlayerMaxHp;
            PlayerController.Instance.AddFullHp(false);
            PageManager.Instance.GamePage.ResetHpBar(oldHpPercent, null, 2f, 1f);
            yield return GameConfig.WaitForSeconds3;
        }
    }

    private IEnumerator SpawnEnemiesOfWave()
    {
        // Spawn order is the boss, then each mini boss in turn with its intro awaited, then the
        // normal enemies.
        bool isBossWave = data.IsBossWave(CurrentChapter, CurrentLevel, CurrentWave);
        bool isMiniBossWave = data.IsMiniBossWave(CurrentChapter, CurrentLevel, CurrentWave);

        if (isBossWave)
        {
            BossType bossType = data.GetBossToSpawn(CurrentChapter, CurrentLevel, CurrentWave);
            yield return StartCoroutine(Spawn(bossType));
        }

        if (isMiniBossWave)
        {
            
            IEnumerable<MiniBossType> miniBossTypes = data.GetMiniBossesToSpawn(CurrentChapter, CurrentLevel, CurrentWave);
            foreach (MiniBossType miniBossType in miniBossTypes)
            {
                yield return StartCoroutine(Spawn(miniBossType));
            }
        }

        // Normal enemies alternate sides starting from a random one: with startRight true, enemies
        // 0, 2 and 4 take the right and 1 and 3 the left.
        bool startRight = UnityEngine.Random.Range(0f, 1f) >= 0.5f;
        int enemyIndex = 0;
        //Spawn enemy thường
        IEnumerable<EnemyType> enemyTypes = data.GetEnemiesToSpawn(CurrentChapter, CurrentLevel, CurrentWave);
        foreach (EnemyType enemyType in enemyTypes)
        {
            yield return StartCoroutine(Spawn(enemyType, (enemyIndex % 2 == 0) ? startRight : !startRight));
            enemyIndex++;
        }
    }

    /// <summary>
    /// A level above CurrentMaxLevel rolls over into level 0 of the next chapter through
    /// SetChapter; the return value reports the rollover and callers here ignore it.
    /// </summary>
    private bool SetLevel(int level)
    {
        CurrentLevel = level;
        if (CurrentLevel > CurrentMaxLevel)
        {
            SetChapter(CurrentChapter + 1, 0);
            return true;
        }
        return false;
    }

    /// <summary>
    /// A wave above CurrentMaxWave rolls over into the next level through SetLevel.
    /// </summary>
    private bool SetWave(int wave)
    {
        CurrentWave = wave;
        if (CurrentWave > CurrentMaxWave)
        {
            SetLevel(CurrentLevel + 1);
            return true;
        }
        return false;
    }

    private void LoadBackground()
    {
        // Chapter is passed 1-based and the level variant wraps every 10 levels, so level 12 uses
        // variant 2.
        MapManager.Instance.LoadNewBackground(CurrentChapter + 1, CurrentLevel % 10);
    }

    private void LoadMap()
    {
        mapParent.gameObject.SetActive(true);
        for (int i = 0; i < mapParent.childCount; i++)
        {
            // Only the child whose index equals CurrentChapter stays active.
            mapParent.GetChild(i).gameObject.SetActive(i == CurrentChapter);
        }
    }

    private void LoadObjects()
    {
        objectParent.gameObject.SetActive(true);
        triggerParent.gameObject.SetActive(true);
    }

    private void LoadLimit()
    {
        triggerParent.gameObject.SetActive(true);
    }

    private void ClearBackground()
    {
        // Also clears MapManager's map, which DelayTeleport does as well before loading the next
        // level.
        backgroundParent.gameObject.SetActive(false);
        MapManager.Instance.ClearMap();
    }

    private void ClearMap()
    {
        mapParent.gameObject.SetActive(false);
    }

    private void ClearObjects()
    {
        objectParent.gameObject.SetActive(false);
        triggerParent.gameObject.SetActive(false);
        teleporter.gameObject.SetActive(false);
    }

    private void ClearLimit()
    {
        triggerParent.gameObject.SetActive(false);
    }

    private void SetLimit()
    {
        // Level positions wrap every 10 levels, matching the background variant.
        Vector3 levelPosition = data.GetlevelPosition(CurrentChapter, CurrentLevel % 10);
        bool isBossWave = data.IsBossWave(CurrentChapter, CurrentLevel, CurrentWave);
        bool isMiniBossWave = data.IsMiniBossWave(CurrentChapter, CurrentLevel, CurrentWave);
        if (isBossWave)
        {
            SetLimit(data.BossSceneInfo, levelPosition);
            return;
        }
        if (isMiniBossWave)
        {
            SetLimit(data.MiniBossSceneInfo, levelPosition);
            return;
        }
        SetLimit(data.NormalSceneInfo, levelPosition);
        
    }

    private void SetLimit(AdventureChapterData.SceneInfo sceneInfo, Vector3 levelPosition)
    {
        // Moving this controller's transform also moves every spawn point, since spawns are
        // computed relative to it.
        transform.position = levelPosition;
        var pos = transform.position;
        MapManager.Instance.ProCam.transform.position = new Vector3(pos.x, pos.y, MapManager.Instance.ProCam.transform.position.z);
        // bound.x and bound.y are horizontal offsets, z and w the top and bottom offsets: at pos.x
        // 100 with bound.x -8 and bound.y 8, the camera is held between 92 and 108.
        MapManager.Instance.ProCamBounds.LeftBoundary = pos.x + sceneInfo.bound.x;
        MapManager.Instance.ProCamBounds.RightBoundary = pos.x + sceneInfo.bound.y;
        MapManager.Instance.ProCamBounds.TopBoundary = pos.y + sceneInfo.bound.z;
        MapManager.Instance.ProCamBounds.BottomBoundary = pos.y + sceneInfo.bound.w;
        triggerZoom.TargetZoom = sceneInfo.zoom;
        triggerZoom.TestTrigger(true);
        MapManager.Instance.LimitLeft.gameObject.SetActive(true);
        MapManager.Instance.LimitRight.gameObject.SetActive(true);
        // The limit walls sit on the camera edges, 2 units below the level position, and the
        // player is kept 0.5 inside them, 92.5 to 107.5 in the example.
        MapManager.Instance.LimitLeft.transform.position = new Vector3(MapManager.Instance.ProCamBounds.LeftBoundary, pos.y - 2);
        MapManager.Instance.LimitRight.transform.position = new Vector3(MapManager.Instance.ProCamBounds.RightBoundary, pos.y - 2);
        PlayerController.LimitLeftPos = MapManager.Instance.ProCamBounds.LeftBoundary + 0.5f;
        PlayerController.LimitRightPos = MapManager.Instance.ProCamBounds.RightBoundary - 0.5f;
        // Each gate is dropped onto ground found from 10 units above its wall, searching 20 units
        // down; if nothing is hit the gate keeps its old position.
        RaycastHit2D hit = Physics2D.Raycast(MapManager.Instance.LimitLeft.position + new Vector3(0, 10), Vector2.down, 20, PlayerController.Instance.GroundMask);
        if (hit.collider != null)
        {
            MapManager.Instance.Gate1.transform.position = hit.point;
        }
        hit = Physics2D.Raycast(MapManager.Instance.LimitRight.position + new Vector3(0, 10), Vector2.down, 20f, PlayerController.Instance.GroundMask);
        if (hit.collider != null)
        {
            MapManager.Instance.Gate2.transform.position = hit.point;
        }

        MapManager.Instance.Gate1.ActiveGate();
        MapManager.Instance.Gate2.ActiveGate();
    }

    private void ResetPlayerPosition()
    {
        // DefaultPos is updated as well, so the player's default position matches the spawn point.
        PlayerController.Instance.DefaultPos = playerSpawnPos.position;
        PlayerController.Instance.transform.position = playerSpawnPos.position;
        var hit = Physics2D.Raycast(playerSpawnPos.position, Vector2.down, 30, groundLayer);
        if (hit.collider != null)
        {
            // The appear effect is the one used for Enemy1, placed on ground below the spawn
            // point.
            EffectManager.Instance.SpawnAppearEffectEnemy(EnemyType.Enemy1, hit.point);
        }
    }

    private IEnumerator Spawn(EnemyType enemyType, bool isRight = false)
    {
        Vector2 spawnPos = GetSpawnPos(enemyType, isRight);
        SoundController.PlaySoundEffect(SoundController.Instance.EnemyAppear);
        var enemy = EnemyManager.Instance.EnemySpawner.Spawn(data.GetEnemy(enemyType).transform);
        // Each spawned enemy adds to the wave's live count that normal and timed waves poll.
        GameController.NumberOfEnermyOfWave++;
        enemy.transform.position = spawnPos;
        var enemyRoot = enemy.GetComponent<Enemy>();
        enemyRoot.UpdateFacing();
        // Stats use level 0 and the chapter's scale from data.
        enemyRoot.BuildStat(statLevel: 0, statScale: data.GetChapterScale(CurrentChapter));
        var hit = Physics2D.Raycast(spawnPos, Vector2.down, 30, groundLayer);
        if (hit.collider != null)
        {
            EffectManager.Instance.SpawnAppearEffectEnemy(enemyType, hit.point);
        }
        yield return null;
    }

    private IEnumerator Spawn(MiniBossType miniBossType)
    {
        var playerIcon = data.GetPlayerIcon(SingletonBind<GameData>.Instance.CurrentPlayer.ID);
        var miniBossIcon = data.GetMiniBossIcon(miniBossType);
        bool completed = false;
        Transform miniBoss = null;

        // The first callback spawns the mini boss; the second reads the miniBoss it assigned,
        // starts the fight and releases the wait loop below.
        PageManager.Instance.BeforeFight.Show(playerIcon, miniBossIcon, () =>
        {
            Vector2 spawnPos = GetSpawnPos(miniBossType);
            // The spawn x is mirrored around the level centre away from the player: centre 100 and
            // player at 96 give 104. The y still comes from GetSpawnPos.
            spawnPos.x = transform.position.x + (transform.position.x - PlayerController.Instance.transform.position.x);
            SoundController.PlaySoundEffect(SoundController.Instance.EnemyAppear);
            miniBoss = EnemyManager.Instance.EnemySpawner.Spawn(data.GetMiniBoss(miniBossType).transform);
            GameController.NumberOfEnermyOfWave++;
            miniBoss.transform.position = spawnPos;
            var hit = Physics2D.Raycast(spawnPos, Vector2.down, 30, groundLayer);
            if (hit.collider != null)
            {
                EffectManager.Instance.SpawnAppearEffectEnemy(data.ToConvert(miniBossType), hit.point);
            }
        }, () =>
        {
            var boss = miniBoss.GetComponent<BossController>();
            boss.UpdateFacing();
            boss.StartBoss(2f, 1f);
            completed = true;
        });

        while (!completed)
        {
            yield return null;
        }
    }

    private IEnumerator Spawn(BossType bossType)
    {
        var playerIcon = data.GetPlayerIcon(SingletonBind<GameData>.Instance.CurrentPlayer.ID);
        var bossIcon = data.GetBossIcon(bossType);
        bool completed = false;
        Transform boss = null;
        PageManager.Instance.BeforeFight.Show(playerIcon, bossIcon, () =>
        {
            // The boss always appears 3 units above the level position rather than at a computed
            // spawn point.
            Vector3 spawnPos = transform.position + Vector3.up * 3;
            SoundController.PlaySoundEffect(SoundController.Instance.EnemyAppear);
            boss = EnemyManager.Instance.EnemySpawner.Spawn(data.GetBoss(bossType).transform);
            GameController.NumberOfEnermyOfWave++;
            boss.transform.position = spawnPos;
            var hit = Physics2D.Raycast(spawnPos, Vector2.down, 30, groundLayer);
            if (hit.collider != null)
            {
                EffectManager.Instance.SpawnAppearEffectEnemy(EnemyType.Enemy1, hit.point);
            }
        }, () =>
        {
            var bc = boss.GetComponent<BossController>();
            bc.StartBoss(3.3f, 2f);
            completed = true;
        });

        while (!completed)
        {
            yield return null;
        }

    }

    private Vector3 GetSpawnPos(MiniBossType miniBossType)
    {
        return GetSpawnPos(data.ToConvert(miniBossType));
    }

    private Vector3 GetSpawnPos(EnemyType enemyType, bool isRight = false)
    {
        // The wall positions set in SetLimit bound every spawn; the walls must be placed before
        // any spawn.
        var leftBound = MapManager.Instance.LimitLeft.position;
        var rightBound = MapManager.Instance.LimitRight.position;
        Vector3 spawnPos = Vector3.zero;
        Vector2 horizonalBound = Vector2.zero;

        var midHorizontalPos = (leftBound.x + rightBound.x) / 2;

        // Melee enemies spawn in a 3-unit band beside the centre, kept 1 unit inside the walls:
        // walls 92 and 108 give 100 to 103 on the right and 97 to 100 on the left.
        if (data.IsMelee(enemyType))
        {
            if (isRight)
            {
                horizonalBound.x = midHorizontalPos;
                horizonalBound.x = Mathf.Clamp(horizonalBound.x, leftBound.x + 1, rightBound.x - 1);
                horizonalBound.y = horizonalBound.x + 3;
                horizonalBound.y = Mathf.Clamp(horizonalBound.y, leftBound.x + 1, rightBound.x - 1);
            }
            else
            {
                horizonalBound.x = midHorizontalPos - 3;
                horizonalBound.x = Mathf.Clamp(horizonalBound.x, leftBound.x + 1, rightBound.x - 1);
                horizonalBound.y = horizonalBound.x + 3;
                horizonalBound.y = Mathf.Clamp(horizonalBound.y, leftBound.x + 1, rightBound.x - 1);
            }
        }
        else // Archer and Gunner
        {
            // Ranged enemies spawn in a 5-unit band starting 0.25 from the chosen wall: 102.75 to
            // 107.75 on the right, 92.25 to 97.25 on the left in the same example.
            if (isRight)
            {
                horizonalBound.x = rightBound.x - 5.25f;
                horizonalBound.y = rightBound.x - 0.25f;
            }
            else
            {
                horizonalBound.x = leftBound.x + 0.25f;
                horizonalBound.y = leftBound.x + 5.25f;
            }
        }
        // Height limits from data are offsets from the level position's y.
        Vector2 verticalBound = data.GetHeightLimit(enemyType);
        verticalBound.x += transform.position.y;
        verticalBound.y += transform.position.y;
        spawnPos.x = Random.Range(horizonalBound.x, horizonalBound.y);
        spawnPos.y = Random.Range(verticalBound.x, verticalBound.y);
        return spawnPos;
    }

    private IEnumerator ShowContent(string content)
    {
        contentText.gameObject.SetActive(true);
        contentText.text = content;
        contentText.color = new Color(1, 1, 1, 0);
        // The text fades in over 0.3 s while rising; the fade-out starts after 1.7 s, lasts 0.3 s
        // and then hides the text.
        contentText.DOColor(Color.white, 0.3f);
        contentText.transform.position = contentSpawnPos.position;
        // SetRelative makes the move a displacement equal to the height difference, so the text
        // ends at contentPos's y.
        contentText.transform.DOMoveY(contentPos.position.y - contentSpawnPos.position.y, 0.3f).SetRelative();
        contentText.DOColor(new Color(1, 1, 1, 0), 0.3f).SetDelay(1.7f).OnComplete(() =>
        {
            contentText.gameObject.SetActive(false);
        });
        yield return GameConfig.WaitForSeconds2;
    }

    private IEnumerator DelayTeleport(Collider2D collider2D)
    {
        // The jump-out effect plays where the entering collider stands, before the shared teleport
        // wait.
        var effect = EffectManager.Instance.Spawner.Spawn(EffectManager.Instance.jumpOut);
        effect.position = collider2D.transform.position;
        yield return Teleporter.waitTeleport;
        BlackLoading.Instance.Loading(() =>
        {
            teleporter.gameObject.SetActive(false);
            // Clearing levelStarted lets the box trigger start the new level; the level then
            // advances and its background, map and bounds are loaded before the player is reset to
            // spawn.
            levelStarted = false;
            SetLevel(CurrentLevel + 1);
            MapManager.Instance.ClearMap();
            LoadBackground();
            LoadMap();
            SetLimit();
            ResetPlayerPosition();
        });
    }
}
