/*
 * Registers a builder for each of the two scenes and, when SceneManager.LoadPending runs one,
 * creates its objects, components and field links directly. Each GameObject made here adds itself
 * to Engine.objects through its constructor, so it takes part in frames as soon as it is active.
 * The Enemy, Bullet, HealthPack and AmmoPack objects are made inactive. They get no messages,
 * collide with nothing and are missed by tag searches until Object.Instantiate copies them, and it
 * always activates the copy. The host's Show picks objects by name, so renaming one changes what
 * it prints.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Builds the two scenes in code as their scene files would, and sets every public field that the scripts read.
public static class Scenes
{
    public static void Register()
    {
        // LoadPending looks up this dictionary by the pending scene name, so a name without an
        // entry throws KeyNotFoundException at the end of that frame.
        SceneManager.builders["MainMenu"] = BuildMainMenu;
        SceneManager.builders["Game"] = BuildGame;
    }

    static GameObject Make(string name, float x = 0, float y = 0, string tag = "Untagged", GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name) { tag = tag };
        // The parent is set before the position, so x and y become an offset from the parent, with
        // x mirrored by the parent's localScale.x.
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y, 0);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Make(name, parent: parent).AddComponent<T>();

    static void BuildMainMenu()
    {
        MainMenu menu = Add<MainMenu>("MainMenu");
        menu.e1 = Make("e1", -6, -2);
        menu.player = Make("player", -8, -2);
        menu.speed = 2;
        menu.animator = menu.player.AddComponent<Animator>();
        menu.optionPanel = Make("optionPanel", active: false);
        menu.infopanel = Make("infopanel", active: false);
        menu.soundLine = Make("soundLine", active: false);
        menu.allAudioSources = new List<AudioSource> { Add<AudioSource>("Music") };
        menu.Hightscoretxt = Add<Text>("Hightscoretxt");
        AudioManager audio = Add<AudioManager>("AudioManager");
        audio.soundlinee = Make("soundlinee", parent: audio.gameObject, active: false);
    }

    static void BuildGame()
    {
        var clip = new AudioClip { name = "sound" };
        GameObject[] spawnPoints = { Make("SpawnPoint", -7, 4, "SpawnPoint"), Make("SpawnPoint", 7, 4, "SpawnPoint"), Make("SpawnPoint", -7, -4, "SpawnPoint"), Make("SpawnPoint", 7, -4, "SpawnPoint") };

        GameObject player = Make("Player", tag: "Player");
        PlayerController controller = player.AddComponent<PlayerController>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<CapsuleCollider2D>();
        player.AddComponent<AudioSource>();
        player.AddComponent<SortingGroup>();
        // This sits 0.7 in front of the player. With the player at (0, 0) and its localScale.x at
        // -1, the shovel's world position is (-0.7, 0).
        GameObject shovel = Make("Shovel", 0.7f, 0, "Shovel", player);
        shovel.AddComponent<BoxCollider2D>();
        shovel.AddComponent<SortingGroup>();
        player.AddComponent<Shovellcollider>().shovel = shovel;
        controller.Speed = 3;
        controller.Shovel = shovel;
        controller.hitShovelAnimator = shovel.AddComponent<Animator>();
        controller.Effect = Make("Effect", 0.7f, 0, parent: player);
        controller.MYparticleSystem = controller.Effect.AddComponent<ParticleSystem>();
        controller.Gun = Make("Gun", 0.5f, 0, parent: player);
        // Offsets add along the chain, so bullets start 0.5 + 0.3 = 0.8 in front of the player.
        controller.BulletSpawnPoint = Make("BulletSpawnPoint", 0.3f, 0, parent: controller.Gun).transform;
        controller.Bullet = Make("Bullet", tag: "Bullet", active: false);
        controller.Bullet.AddComponent<Rigidbody2D>();
        // A radius of 0.2 against a default 0.5 means the bullet touches another collider when
        // their centres are less than 0.7 apart.
        controller.Bullet.AddComponent<BoxCollider2D>().radius = 0.2f;
        controller.HealthPackPrefab = Make("HealthPack", tag: "HealthPack", active: false);
        controller.HealthPackPrefab.AddComponent<BoxCollider2D>();
        controller.AmmoPackPrefab = Make("AmmoPack", tag: "AmmoPack", active: false);
        controller.AmmoPackPrefab.AddComponent<BoxCollider2D>();
        controller.spawnPoints = spawnPoints.Select(p => p.transform).ToArray();
        controller.slider = Add<Slider>("HealthBar");
        controller.kalanMermitxt = Add<Text>("Ammo");
        controller.redPanel = Make("redPanel", active: false);
        controller.GameOverPanel = Make("GameOverPanel", active: false);
        controller.deathClip = controller.ammoPackSound = controller.damageClip = clip;

        GameObject enemy = Make("Enemy", active: false);
        EnemyFollow follow = enemy.AddComponent<EnemyFollow>();
        follow.Enemy0 = enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>();
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<CapsuleCollider2D>();
        enemy.AddComponent<SortingGroup>();
        // This child has its own collider of radius 0.8, so it touches the player's 0.5 capsule
        // when their centres are less than 1.3 apart. Physics skips only pairs on one object, so
        // this collider also touches the Enemy's own capsule.
        follow.hasaralanı = Make("HasarAlanı", tag: "HasarAlanı", parent: enemy);
        follow.hasaralanı.AddComponent<BoxCollider2D>().radius = 0.8f;
        follow.EnemydamageClip = clip;

        GameObject waveSystem = Make("WaveSystem");
        waveSystem.AddComponent<AudioSource>();
        WaveSystem waves = waveSystem.AddComponent<WaveSystem>();
        // These are three waves of 2, 3 and 4 enemies, in that order.
        waves.waves = new[] { 2, 3, 4 }.Select(n => new WaveSystem.Wave { enemyCount = n }).ToArray();
        waves.EnemyPrefab = enemy;
        waves.waveText = Make("waveText", active: false);
        waves.wave = Add<Text>("WaveLabel", waves.waveText);
        waves.enemyCountText = Add<Text>("EnemyCount");
        waves.waveStartClip = clip;

        CameraFollow camera = Add<CameraFollow>("Main Camera");
        camera.player = player.transform;
        (camera.minX, camera.maxX, camera.minY, camera.maxY) = (-5, 5, -3, 3);

        Sorting sorting = Add<Sorting>("Sorting");
        sorting.player = player.transform;
        // This is the inactive Enemy original; Instantiate remaps only fields inside the copied
        // tree, so this field never points at a spawned copy.
        sorting.enemy = enemy.transform;
        sorting.shovel = shovel.transform;
        sorting.pausepanel = Make("pausepanel", active: false);
    }
}
