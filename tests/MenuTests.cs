/*
 * Tests the main menu scene through the Play helpers, which load a scene, step the engine in 0.02
 * second frames and find components. Each test starts with Load, which resets the time scale and
 * axes, and then checks the menu's best-wave text, panel toggles, sound mute, scene change to the
 * game, pref deletion and the single persisting AudioManager.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play
{
    /// <summary>
    /// This looks the menu up on every access, so after a Load it returns the new scene's instance
    /// and not a stale one.
    /// </summary>
    MainMenu Menu => Find<MainMenu>();

    [Fact]
    public void StartShowsTheBestWaveAndRunsTheBackground()
    {
        // This is set before Load so the menu reads it at start, and 3 shows as "3 WAVES".
        PlayerPrefs.SetInt("HighScore", 3);
        Load("MainMenu");
        Assert.Equal("3 WAVES", Menu.Hightscoretxt.text);
        float e1 = Menu.e1.transform.position.x, player = Menu.player.transform.position.x;
        // Wait(1) runs 50 steps of 0.02 seconds.
        Wait(1);
        Assert.True(Menu.e1.transform.position.x > e1);
        Assert.True(Menu.player.transform.position.x > player);
        Assert.True(Menu.animator.bools["isRunning"]);

        PlayerPrefs.DeleteAll();
        // With the key deleted, the menu falls back to 0.
        Load("MainMenu");
        Assert.Equal("0 WAVES", Menu.Hightscoretxt.text);
    }

    [Fact]
    public void PanelsToggleAndOptionsCloseInfo()
    {
        Load("MainMenu");
        Menu.infoAc();
        Assert.True(Menu.infopanel.activeSelf);
        Menu.optionAc();
        Assert.True(Menu.optionPanel.activeSelf);
        Assert.False(Menu.infopanel.activeSelf);
        // The option panel closes, and info then opens and closes again, so both panels end
        // inactive.
        Menu.optionAc();
        Menu.infoAc();
        Menu.infoAc();
        Assert.False(Menu.optionPanel.activeSelf);
        Assert.False(Menu.infopanel.activeSelf);
    }

    [Fact]
    public void SoundLineSilencesTheListedSources()
    {
        Load("MainMenu");
        Menu.SoundOpenorClose();
        Assert.True(Menu.soundLine.activeSelf);
        Assert.All(Menu.allAudioSources, source => Assert.Equal(0, source.volume));
        Menu.SoundOpenorClose();
        Assert.False(Menu.soundLine.activeSelf);
        Assert.All(Menu.allAudioSources, source => Assert.Equal(1, source.volume));
    }

    [Fact]
    public void PlayOpensTheGameUnpaused()
    {
        Load("MainMenu");
        // Pausing first shows that opening the game restores the time scale to 1.
        Time.timeScale = 0;
        Menu.PlayGame();
        // 0.04 / 0.02 rounds to 2 steps.
        Wait(0.04f);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Time.timeScale);
        Assert.NotNull(Find<PlayerController>());
    }

    [Fact]
    public void DeleteClearsTheBestWave()
    {
        Load("MainMenu");
        PlayerPrefs.SetInt("HighScore", 2);
        Menu.deleteplayerpref();
        Assert.Equal(0, PlayerPrefs.GetInt("HighScore", 0));
    }

    [Fact]
    public void MuteTogglesAndOneAudioManagerSurvivesALoad()
    {
        Load("MainMenu");
        AudioManager audio = Find<AudioManager>();
        audio.ToggleMute();
        Assert.True(audio.soundlinee.activeSelf);
        Assert.Equal(0, AudioListener.volume);

        Load("MainMenu");
        // Single throws if a second AudioManager exists, and Same proves the original survived the
        // reload.
        Assert.Same(audio, Engine.Components<AudioManager>().Single());
        audio.ToggleMute();
        Assert.False(audio.soundlinee.activeSelf);
        Assert.Equal(1, AudioListener.volume);
    }
}
