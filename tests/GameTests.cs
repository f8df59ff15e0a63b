/*
 * Drives the Game scene from Scenes.BuildGame through the stub engine and checks what the scripts
 * do to movement, the camera, weapons, enemies, waves, damage, pickups, death, pause and draw
 * order. Each test loads Game, sets Input axes or presses keys, waits some simulated seconds, then
 * reads fields, component state and UI text. The expected numbers come from values set in
 * BuildGame, such as speed, collider radii, wave sizes and camera limits. Timings are pinned by
 * asserting just before and just after an event. PlayerPrefs is static, so the wave test clears it
 * to start from a known HighScore.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests : Play
{
    Transform PlayerAt => Player.transform;

    [Fact]
    public void AxisMovesAndTurnsThePlayerUntilReleased()
    {
        Load("Game");
        Input.axes["Horizontal"] = -1;
        Wait(0.5f);
        // Speed 3 from BuildGame for 0.5 s gives 1.5 units to the left; the lower bound leaves
        // room for a frame or so less of travel.
        Assert.InRange(PlayerAt.position.x, -1.5f, -1.4f);
        // Moving left mirrors the player, which also moves the Shovel and Gun children to its left
        // side.
        Assert.Equal(-1, PlayerAt.localScale.x);
        Assert.True(Player.GetComponent<Animator>().bools["isRunning"]);
        Input.axes["Horizontal"] = 0;
        Wait(0.04f);
        float x = PlayerAt.position.x;
        Wait(0.2f);
        // The position is read after 0.04 s and must then stay put for 0.2 s, which shows that
        // motion stops once the axis is 0.
        Assert.Equal(x, PlayerAt.position.x);
        Assert.False(Player.GetComponent<Animator>().bools["isRunning"]);
    }

    [Fact]
    public void CameraFollowsWithinItsLimits()
    {
        Load("Game");
        Transform camera = Find<CameraFollow>().transform;
        Input.axes["Horizontal"] = Input.axes["Vertical"] = 1;
        Wait(0.5f);
        Assert.Equal((PlayerAt.position.x, PlayerAt.position.y), (camera.position.x, camera.position.y));
        Wait(2);
        // By now the player has passed the limits set in BuildGame, so the camera rests at maxX 5
        // and maxY 3.
        Assert.Equal((5f, 3f), (camera.position.x, camera.position.y));
    }

    [Fact]
    public void WeaponKeysSwapShovelAndGun()
    {
        Load("Game");
        Press(KeyCode.Alpha2);
        Wait(0.04f);
        Assert.True(Player.Gun.activeSelf);
        Assert.False(Player.Shovel.activeSelf);
        Press(KeyCode.Alpha1);
        Wait(0.04f);
        Assert.False(Player.Gun.activeSelf);
        Assert.True(Player.Shovel.activeSelf);
    }

    [Fact]
    public void ShovelSwingOpensTheHitboxAndCostsAnEnemyThirty()
    {
        Load("Game");
        // The 0.7 matches the Shovel's offset in front of the player, which puts the enemy within
        // reach of the shovel's collider.
        EnemyFollow enemy = StillEnemy(0.7f, 0);
        BoxCollider2D hitbox = Player.Shovel.GetComponent<BoxCollider2D>();
        Wait(0.04f);
        Assert.False(hitbox.enabled);
        Press(KeyCode.Space);
        Assert.True(hitbox.enabled);
        Wait(0.1f);
        // One swing takes the enemy from 100 to 70.
        Assert.Equal(70, enemy.Enem0Health);
        Wait(0.5f);
        Assert.False(hitbox.enabled);
    }

    [Fact]
    public void GunFiresTheWayThePlayerFacesUntilAmmoRunsOut()
    {
        Load("Game");
        EnemyFollow enemy = StillEnemy(3, 0);
        Press(KeyCode.Alpha2);
        Wait(0.04f);
        Press(KeyCode.Space);
        // Single() also shows that one press makes exactly one bullet.
        Assert.True(Tagged("Bullet").Single().GetComponent<Rigidbody2D>().velocity.x > 0);
        Wait(1);
        Assert.Equal(70, enemy.Enem0Health);
        Assert.Empty(Tagged("Bullet"));
        // One shot leaves 4, so ammo starts at 5.
        Assert.Equal("4", Player.kalanMermitxt.text);

        Input.axes["Horizontal"] = -1;
        Wait(0.02f);
        Input.axes["Horizontal"] = 0;
        Press(KeyCode.Space);
        Assert.True(Tagged("Bullet").Single().GetComponent<Rigidbody2D>().velocity.x < 0);
        // Ammo falls from 4 to 3 with the leftward shot, then three of these presses bring it to 0
        // and the fourth fires nothing. That leaves 1 + 3 = 4 bullets in flight.
        for (int i = 0; i < 4; i++) Press(KeyCode.Space);
        Wait(0.02f);
        Assert.Equal("0", Player.kalanMermitxt.text);
        Assert.Equal(4, Tagged("Bullet").Length);
    }

    [Fact]
    public void EnemyWalksToThePlayerAndDiesOutOfTheWave()
    {
        Load("Game");
        Wait(1.1f);
        EnemyFollow enemy = StillEnemy(3, 0);
        enemy.player = PlayerAt;
        Wait(0.02f);
        float distance = (enemy.transform.position - PlayerAt.position).magnitude;
        Wait(0.5f);
        Assert.True((enemy.transform.position - PlayerAt.position).magnitude < distance);
        // The enemy faces left, toward the player on its west, so it is mirrored.
        Assert.Equal(-1, enemy.transform.localScale.x);

        enemy.Enem0Health = 0;
        Wait(0.02f);
        Assert.Contains("Dead", enemy.Enemy0.triggers);
        Assert.False(enemy.hasaralanı.activeSelf);
        // The enemy stays about three seconds after death: it is still active at 2.92 s and gone
        // by 3.12 s.
        Wait(2.9f);
        Assert.True(enemy.gameObject.activeSelf);
        Wait(0.2f);
        Assert.False(enemy.gameObject.activeSelf);
        // Wave 1 had 2 enemies, so one death leaves 1.
        Assert.Equal("Enemies Remaining: 1", Find<WaveSystem>().enemyCountText.text);
    }

    [Fact]
    public void WavesFollowThreeSecondsAfterTheLastEnemyDiesAndStopAtTheEnd()
    {
        PlayerPrefs.DeleteAll();
        Load("Game");
        WaveSystem waves = Find<WaveSystem>();
        // Only the first two waves, of 2 and 3 enemies, are kept.
        waves.waves = waves.waves.Take(2).ToArray();
        Wait(0.1f);
        Assert.True(waves.waveText.activeSelf);
        Assert.Equal("WAVE 1\nGET READY!", waves.wave.text);
        Wait(1);
        Assert.Equal("Enemies Remaining: 2", waves.enemyCountText.text);
        // HighScore equals the wave number reached, which is 1 here.
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore", 0));

        foreach (EnemyFollow enemy in Enemies) enemy.Enem0Health = 0;
        // Dead enemies vanish after about 3 s and the next wave comes about 3 s later. So at 5.8 s
        // the count reads 0, and by 6.2 s the 3 enemies of wave 2 have arrived.
        Wait(5.8f);
        Assert.Equal("Enemies Remaining: 0", waves.enemyCountText.text);
        Wait(0.4f);
        Assert.Equal("Enemies Remaining: 3", waves.enemyCountText.text);
        Assert.Equal(2, PlayerPrefs.GetInt("HighScore", 0));

        foreach (EnemyFollow enemy in Enemies) enemy.Enem0Health = 0;
        Wait(10);
        Assert.Equal("Enemies Remaining: 0", waves.enemyCountText.text);
        // With no third wave, nothing more spawns.
        Assert.Empty(Enemies);
    }

    [Fact]
    public void DamageAreaHurtsOnEntryAndWhileStayingOnly()
    {
        Load("Game");
        EnemyFollow enemy = StillEnemy(3, 0);
        Wait(0.04f);
        enemy.transform.position = new Vector3(0.5f, 0, 0);
        Wait(0.1f);
        // The damage area reaches 0.8 + 0.5 = 1.3 and the enemy is 0.5 away, so entering costs 20
        // at once, and the slider shows it too.
        Assert.Equal(80, Player.PlayerHealth);
        Assert.Equal(80, Player.slider.value);
        Assert.True(Player.redPanel.activeSelf);
        Wait(1.5f);
        // Staying inside for another 1.5 s costs 10 more.
        Assert.Equal(70, Player.PlayerHealth);

        // At 5 units the pair is farther apart than 1.3, so OnTriggerExit2D fires and the damage
        // stops.
        enemy.transform.position = new Vector3(5, 0, 0);
        Wait(0.4f);
        Assert.False(Player.redPanel.activeSelf);
        Wait(2);
        Assert.Equal(70, Player.PlayerHealth);
    }

    [Fact]
    public void PacksComeInTurnUpToFiveAndAreTaken()
    {
        Load("Game");
        Find<WaveSystem>().waves = new WaveSystem.Wave[0];
        // With no waves, a health pack appears at about 5 s and an ammo pack about 5 s later.
        Wait(5.1f);
        GameObject health = Tagged("HealthPack").Single();
        Wait(5);
        GameObject ammo = Tagged("AmmoPack").Single();
        Vector3 ammoAt = ammo.transform.position;

        Player.PlayerHealth = 70;
        PlayerAt.position = health.transform.position;
        Wait(0.04f);
        // A destroyed object compares equal to null through Object's == overload.
        Assert.True(health == null);
        Assert.Equal(100, Player.PlayerHealth);
        PlayerAt.position = ammoAt;
        Wait(0.04f);
        Assert.True(ammo == null);
        // Ammo starts at 5, so the pack adds 10.
        Assert.Equal("15", Player.kalanMermitxt.text);

        PlayerAt.position = new Vector3(0, 0, 0);
        Wait(30);
        // Thirty seconds at one pack per 5 s would make six packs, but the total stops at five.
        Assert.Equal(5, Tagged("HealthPack").Length + Tagged("AmmoPack").Length);
    }

    [Fact]
    public void DeathStopsThePlayerAndShowsGameOverLater()
    {
        Load("Game");
        Input.axes["Horizontal"] = 1;
        Player.PlayerHealth = 0;
        Wait(0.04f);
        float x = PlayerAt.position.x;
        Assert.False(Player.enabled);
        // The Gun has been destroyed, so it compares equal to null.
        Assert.True(Player.Gun == null);
        // Game over shows about 3 s after death: the panel is hidden at 2.84 s and shown at 3.04
        // s.
        Wait(2.8f);
        Assert.Equal(x, PlayerAt.position.x);
        Assert.False(Player.GameOverPanel.activeSelf);
        Wait(0.2f);
        Assert.True(Player.GameOverPanel.activeSelf);
    }

    [Fact]
    public void PauseResumeRestartAndBackToMenu()
    {
        Load("Game");
        Sorting sorting = Find<Sorting>();
        Input.axes["Horizontal"] = 1;
        // oyunudurdur toggles the pause. While timeScale is 0, deltaTime is 0, so nothing moves
        // and Physics is skipped.
        sorting.oyunudurdur();
        float x = PlayerAt.position.x;
        Wait(1);
        Assert.True(sorting.pausepanel.activeSelf);
        Assert.Equal(x, PlayerAt.position.x);
        sorting.oyunudurdur();
        Assert.False(sorting.pausepanel.activeSelf);
        Assert.Equal(1, Time.timeScale);
        sorting.oyunudurdur();
        // devamet resumes the game the same way the second toggle did.
        sorting.devamet();
        Assert.False(sorting.pausepanel.activeSelf);
        Assert.Equal(1, Time.timeScale);

        Wait(1.5f);
        sorting.playagain();
        Wait(0.1f);
        // playagain reloads Game, and the old Sorting is destroyed with the scene, so it compares
        // equal to null.
        Assert.True(sorting == null);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Empty(Enemies);
        Assert.Equal("WAVE 1\nGET READY!", Find<WaveSystem>().wave.text);

        Find<Sorting>().oyunudurdur();
        Find<Sorting>().anamenuyedon();
        Wait(0.04f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        // Going back to the menu while paused still leaves timeScale at 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void PlayerAboveTheEnemyIsDrawnBehindIt()
    {
        Load("Game");
        Sorting sorting = Find<Sorting>();
        PlayerAt.position = new Vector3(0, 1, 0);
        Wait(0.02f);
        // The player is above the Enemy original at (0, 0), so the player and shovel sort 0 and
        // the enemy sorts 1. The player is therefore drawn behind the enemy.
        Assert.Equal((0, 1, 0), Orders(sorting));
        PlayerAt.position = new Vector3(0, -1, 0);
        Wait(0.02f);
        Assert.Equal((1, 0, 1), Orders(sorting));
    }

    static (int, int, int) Orders(Sorting s) => (s.player.GetComponent<SortingGroup>().sortingOrder,
        s.enemy.GetComponent<SortingGroup>().sortingOrder, s.shovel.GetComponent<SortingGroup>().sortingOrder);
}
