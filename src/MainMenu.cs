/*
 * Runs the main menu: it shows the best wave reached, read from the HighScore key that WaveSystem
 * saves, and scrolls e1 and the player sprite rightward every frame. Its button handlers toggle
 * the option, info and sound panels, clear saved prefs, quit, or load the Game scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject e1;
    public GameObject player;
    public float speed;
    public Animator animator;
    public GameObject optionPanel;
    public GameObject infopanel;
    public GameObject soundLine;
    public List<AudioSource> allAudioSources;
    public Text Hightscoretxt;

    void Start()
    {
        animator.SetBool("isRunning", true);
        int hightscore = PlayerPrefs.GetInt("HighScore", 0);
        // With no saved key this shows 0 WAVES.
        Hightscoretxt.text = hightscore.ToString() + " WAVES";

    }

    void Update()
    {
        e1.transform.Translate(Vector3.right * speed * Time.deltaTime);
        player.transform.Translate(Vector3.right * 3 * Time.deltaTime);
    }

    public void optionAc()
    {
        if(!optionPanel.activeSelf)
       {
            optionPanel.SetActive(true);
            // Opening options closes the info panel, but opening info leaves the option panel as
            // it is.
            if(infopanel.activeSelf)
           {
                infopanel.SetActive(false);
            }
       }
        else
       {
            optionPanel.SetActive(false);
       }
    }



    public void ExitGame()
    {
        Application.Quit();
    }
    public void infoAc()
    {
        if(!infopanel.activeSelf)
        {
            infopanel.SetActive(true);
        }
        else
        {
            infopanel.SetActive(false);
        }
    }

    public void SoundOpenorClose()
    {
        if(!soundLine.activeSelf)
        {
            // An active soundLine means muted: every listed source goes to volume 0, and hiding it
            // restores volume 1.
            soundLine.SetActive(true);
            foreach(var audioSource in allAudioSources)
            {
                audioSource.volume = 0;
            }
        }
        else
        {
            soundLine.SetActive(false);
            foreach(var audioSource in allAudioSources)
            {
                audioSource.volume = 1;
            }
        }
    }


    public void PlayGame()
    {
        // Time.timeScale persists across scene loads, so it is reset in case the game was left
        // paused.
        Time.timeScale = 1;
        SceneManager.LoadScene("Game");
    }
    public void deleteplayerpref()
    {
        PlayerPrefs.DeleteAll();
    }
}
