using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The host's part that the engine's scene files would hold: builds "MenuGame" and "Level1" from
/// the game's classes, wired as their fields and lookups expect.
/// </summary>
public static class Scenes
{
    public static readonly StatTypeSO Vie = new StatTypeSO { nameType = "Vie" };
    public static readonly StatTypeSO Yeah = new StatTypeSO { nameType = "Yeah" };
    public static readonly StatTypeSO Score = new StatTypeSO { nameType = "Score" };

    public static StartGame start;
    public static Quitter quit;
    public static PlayerController player;
    public static PlayerScore score;
    public static List<EnemyMove> rats;
    public static BossBehavior boss;
    public static StatHolder bossHolder;
    public static GameOverScreen gameOver;
    public static LevelCompletedScreen levelCompleted;

    public static void Register()
    {
        Host.RegisterScene("MenuGame", BuildMenu);
        Host.RegisterScene("Level1", BuildLevel);
    }

    static GameObject Make(string name, float x, float y, Transform parent, params Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.SetParent(parent, false);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false, string layer = null)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        if (layer != null)
            go.layer = LayerMask.NameToLayer(layer);
        return box;
    }

    static AudioSource Sound(GameObject go, float seconds)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = AudioClip.Create(go.name, (int)(seconds * 44100), 1, 44100, false);
        return source;
    }

    static StatHolder Stats(GameObject go, float vie, float yeah, float score)
    {
        var holder = go.AddComponent<StatHolder>();
        holder.mesStats = new List<StatInstance>
        {
            new StatInstance { typeStat = Vie, valeurStart = vie },
            new StatInstance { typeStat = Yeah, valeurStart = yeah },
            new StatInstance { typeStat = Score, valeurStart = score },
        };
        return holder;
    }

    static T Prefab<T>(GameObject go) where T : Component
    {
        Host.MakePrefab(go);
        return go.GetComponent<T>();
    }

    static void BuildMenu()
    {
        Make("Main Camera", 0, 0, null, typeof(Camera));
        start = Make("Start", 0, 1, null, typeof(StartGame)).GetComponent<StartGame>();
        start.transform.localScale = Vector3.one * 0.0064f;
        quit = Make("Quit", 0, -1, null, typeof(Quitter)).GetComponent<Quitter>();
        player = null;
    }

    static void BuildLevel()
    {
        start = null;
        quit = null;
        Box(Make("Ground", 107.5f, -0.5f, null), 215, 1, layer: "Plateforms");
        Box(Make("Block", 92, 1, null), 4, 2, layer: "Buildings");

        // Player, its sounds and prefabs.
        GameObject playerObject = Make("Player", 3, 1, null, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(Animator));
        playerObject.tag = "Player";
        player = playerObject.AddComponent<PlayerController>();
        player.statHolder = Stats(playerObject, 100, 0, 0);
        player.m_boxCollider = Box(playerObject, 1, 2);
        player.rb = playerObject.GetComponent<Rigidbody2D>();
        player.animator = playerObject.GetComponent<Animator>();
        player.animator.AddClipEvent("isAttacking", 0.3f, "stopAnimAttack");
        player.m_ShootStartPoint = Make("ShotPoint", 3.8f, 0.6f, playerObject.transform).transform;
        (player.moveSpeed, player.jumpForce, player.m_FireRate, player.totalTime) = (5, 8, 0.5f, 300);
        GameObject audio = Make("Audio", 0, 0, null);
        (player.mainmusic, player.bossmusic, player.attack) = (audio.AddComponent<AudioSource>(), audio.AddComponent<AudioSource>(), Sound(audio, 0.2f));
        player.mainmusic.Play();
        player.audiomixer = new AudioMixer();
        player.clair = new AudioMixerSnapshot { name = "clair", audioMixer = player.audiomixer };
        player.etouffe = new AudioMixerSnapshot { name = "etouffe", audioMixer = player.audiomixer };

        Bullet bullet = Prefab<Bullet>(Make("Bullet", 0, 0, null, typeof(Rigidbody2D), typeof(Bullet)));
        bullet.GetComponent<Rigidbody2D>().isKinematic = true;
        Box(bullet.gameObject, 0.3f, 0.3f, true);
        (bullet.m_BulletSpeed, bullet.m_LifeTime) = (12, 2);
        bullet.m_ExplodePrefab = Make("Explosion", 0, 0, null, typeof(SpriteRenderer));
        Host.MakePrefab(bullet.m_ExplodePrefab);
        player.m_BulletPrefab = bullet.gameObject;

        Yeahline wave = Prefab<Yeahline>(Make("YeahWave", 0, 0, null, typeof(Rigidbody2D), typeof(Yeahline)));
        wave.GetComponent<Rigidbody2D>().isKinematic = true;
        Box(wave.gameObject, 1, 40, true);
        (wave.m_YeahSpeed, wave.m_LifeTime, wave.audiosource) = (30, 5, Sound(wave.gameObject, 1));
        player.m_YeahPrefab = wave.gameObject;

        // HUD, with the icons under the player's ui.
        GameObject hud = Make("HUD", 0, 0, null, typeof(Canvas));
        player.ui = hud.GetComponent<Canvas>();
        Healthbar health = Make("HealthBar", 0, 0, hud.transform, typeof(Slider), typeof(Healthbar)).GetComponent<Healthbar>();
        health.heart = Make("Heart", 0, 0, health.transform, typeof(Image)).GetComponent<Image>();
        YeahBar yeahBar = Make("YeahBar", 0, 0, hud.transform, typeof(Slider), typeof(YeahBar)).GetComponent<YeahBar>();
        foreach (BarStatDisplayer bar in new BarStatDisplayer[] { health, yeahBar })
            (bar.holderToRepresent, bar.typeToGet, bar._slider, bar.easeCurb) = (player.statHolder, bar == health ? Vie : Yeah, bar.GetComponent<Slider>(), Ease.InOutSine);
        score = Make("Score", 0, 0, hud.transform, typeof(TextMeshProUGUI), typeof(PlayerScore)).GetComponent<PlayerScore>();
        (score.holderToRepresent, score.typeToGet) = (player.statHolder, Score);
        player.playertime = Make("Time", 0, 0, hud.transform, typeof(TextMeshProUGUI), typeof(PlayerTime)).GetComponent<PlayerTime>();
        player.playertime.player = player;
        Make("Megaphone", 0, 0, hud.transform, typeof(MegaphoneImage)).GetComponent<MegaphoneImage>().player = player;
        Make("Headphones", 0, 0, hud.transform, typeof(HeadphonesImage)).GetComponent<HeadphonesImage>().player = player;

        // The two end screens, hidden until set up.
        gameOver = Make("GameOver", 0, 0, null, typeof(TextMeshProUGUI), typeof(GameOverScreen)).GetComponent<GameOverScreen>();
        (gameOver.text, gameOver.holderToRepresent, gameOver.LossSound) = (gameOver.GetComponent<TextMeshProUGUI>(), player.statHolder, Sound(gameOver.gameObject, 2));
        gameOver.gameObjectsToDesactivate = new List<GameObject> { hud };
        levelCompleted = Make("LevelCompleted", 0, 0, null, typeof(TextMeshProUGUI), typeof(LevelCompletedScreen)).GetComponent<LevelCompletedScreen>();
        (levelCompleted.text, levelCompleted.holderToRepresent, levelCompleted.winsound) = (levelCompleted.GetComponent<TextMeshProUGUI>(), player.statHolder, Sound(levelCompleted.gameObject, 2));
        levelCompleted.gameObjectsToDesactivate = new List<GameObject> { hud };
        player.gameOverScreen = gameOver;
        gameOver.gameObject.SetActive(false);
        levelCompleted.gameObject.SetActive(false);

        // Pick-ups, in the order a run to the right meets them.
        cleScript key = Make("Key", 12, 1, null, typeof(SpriteRenderer), typeof(cleScript)).GetComponent<cleScript>();
        (key.YeahValue, key.sp, key.sound) = (50, key.GetComponent<SpriteRenderer>(), Sound(key.gameObject, 0.5f));
        painScript bread = Make("Bread", 18, 1, null, typeof(SpriteRenderer), typeof(painScript)).GetComponent<painScript>();
        (bread.sp, bread.sound) = (bread.GetComponent<SpriteRenderer>(), Sound(bread.gameObject, 0.5f));
        Megaphonescript megaphone = Make("MegaphonePickup", 45, 1, null, typeof(SpriteRenderer), typeof(Megaphonescript)).GetComponent<Megaphonescript>();
        (megaphone.boost_damage, megaphone.spriteRenderer, megaphone.sound) = (2, megaphone.GetComponent<SpriteRenderer>(), Sound(megaphone.gameObject, 0.5f));
        HeadphonesScript headphones = Make("HeadphonesPickup", 50, 1, null, typeof(HeadphonesScript)).GetComponent<HeadphonesScript>();
        headphones.headphones = headphones.gameObject;
        foreach (Component pickup in new Component[] { key, bread, megaphone, headphones })
            Box(pickup.gameObject, 1, 1, true);

        // A rat under its container, with its patrol points, zone and slipper prefab.
        savateBehaviour slipper = Prefab<savateBehaviour>(Make("Slipper", 0, 0, null, typeof(Rigidbody2D), typeof(savateBehaviour)));
        slipper.damageSavate = 5;
        Box(slipper.gameObject, 0.4f, 0.2f);
        Box(slipper.gameObject, 0.5f, 0.3f, true);
        rats = new List<EnemyMove>();
        GameObject ratHolder = Make("Rats", 0, 0, null);
        GameObject ratObject = Make("Rat", 30, 0.5f, ratHolder.transform, typeof(Rigidbody2D), typeof(SpriteRenderer), typeof(Animator));
        Stats(ratObject, 3, 50, 20);
        Box(ratObject, 1, 1, layer: "Enemies");
        Box(ratObject, 1.4f, 1.2f, true);
        ratObject.GetComponent<Animator>().AddClipEvent("isAttacking", 0.5f, "notAttacking");
        EnemyMove rat = ratObject.AddComponent<EnemyMove>();
        rats.Add(rat);
        (rat.speed, rat.contactStrength, rat.savatePrefab) = (2, 10, slipper.gameObject);
        rat.targets = new[] { Make("PatrolA", 26, 0.5f, ratHolder.transform), Make("PatrolB", 34, 0.5f, ratHolder.transform) };
        rat.spawnSavateTargetLeft = Make("SlipperLeft", 29, 1.3f, ratObject.transform);
        rat.spawnSavateTargetRight = Make("SlipperRight", 31, 1.3f, ratObject.transform);
        (rat.soundEffect, rat.rattledeath) = (Sound(ratObject, 0.3f), Sound(ratObject, 0.5f));
        Make("Body", 30, 0.5f, ratObject.transform, typeof(RectTransform));
        GameObject zone = Make("Zone", 30, 0.5f, ratObject.transform, typeof(TriggerEnter));
        zone.GetComponent<TriggerEnter>().enemy = rat;
        Box(zone, 12, 6, true);

        // Platforms.
        GameObject bouncing = Make("BouncingPlatform", 62, 0.25f, null, typeof(Animator), typeof(BouncingPlatform));
        Box(bouncing, 3, 0.5f, layer: "Plateforms");
        bouncing.GetComponent<Animator>().AddClipEvent("bouncing", 0.3f, "unBouncing");
        (bouncing.GetComponent<BouncingPlatform>().bouncy, bouncing.GetComponent<BouncingPlatform>().bouncingAudio) = (12, Sound(bouncing, 0.3f));
        MovablePlatform movable = Make("MovablePlatform", 72, 3, null, typeof(MovablePlatform)).GetComponent<MovablePlatform>();
        Box(movable.gameObject, 3, 0.5f, layer: "Plateforms");
        (movable.speed, movable.targets) = (1, new[] { Make("MoveA", 72, 3, null), Make("MoveB", 80, 5, null) });

        // The boss and its bar.
        BossBullet note = Prefab<BossBullet>(Make("Note", 0, 0, null, typeof(BossBullet)));
        Box(note.gameObject, 0.5f, 0.5f, true);
        GameObject holder = Make("BossHolder", 180, 17, null);
        bossHolder = Stats(holder, 20, 0, 0);
        GameObject bossObject = Make("Boss", 180, 17, holder.transform, typeof(SpriteRenderer), typeof(Animator), typeof(NavMeshAgent), typeof(BossMove));
        Box(bossObject, 2, 2);
        boss = bossObject.AddComponent<BossBehavior>();
        boss.agent = bossObject.GetComponent<NavMeshAgent>();
        boss.agent.speed = 6;
        boss.target = Make("BossTarget", 180, 17, null).transform;
        typeof(BossMove).GetField("target", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(bossObject.GetComponent<BossMove>(), boss.target);
        CentralBossMove central = Make("CentralPoint", 182, 1, null, typeof(CentralBossMove)).GetComponent<CentralBossMove>();
        (central.firstTarget, central.secondTarget) = (Make("CentralA", 182, 1, null), Make("CentralB", 188, 1, null));
        boss.centralPoint = central.transform;
        boss.shootStartLeft = Make("ShootLeft", 178.5f, 17, bossObject.transform).transform;
        boss.shootStartRight = Make("ShootRight", 181.5f, 17, bossObject.transform).transform;
        (boss.bulletPrefab, boss.player, boss.levelCompletedScreen, boss.time_multiplier) = (note.gameObject, player, levelCompleted, 10);
        (boss.attackboss, boss.hitBoss) = (Sound(bossObject, 0.3f), Sound(bossObject, 0.3f));
        boss.statCanvas = Make("BossBar", 0, 0, null, typeof(Canvas)).GetComponent<Canvas>();
        BossHealthBar bossBar = Make("BossSlider", 0, 0, boss.statCanvas.transform, typeof(Slider), typeof(BossHealthBar)).GetComponent<BossHealthBar>();
        (bossBar.holderToRepresent, bossBar.typeToGet, bossBar._slider) = (bossHolder, Vie, bossBar.GetComponent<Slider>());

        endGame exit = Make("Exit", 205, 5, null, typeof(endGame)).GetComponent<endGame>();
        Box(exit.gameObject, 1, 10, true);
        (exit.levelCompletedScreen, exit.time_multiplier) = (levelCompleted, 10);

        camera follow = Make("Main Camera", 8.85f, 5, null, typeof(Camera), typeof(camera)).GetComponent<camera>();
        follow.player = player;
    }
}
