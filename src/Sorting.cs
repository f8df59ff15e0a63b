/*
 * Orders the player, enemy and shovel sprites by height each frame. It also handles the pause
 * panel buttons for pausing, resuming, restarting and returning to the menu, each of which sets
 * Time.timeScale.
 */
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Sorting : MonoBehaviour
{
    public Transform player;
    public Transform enemy;
    public Transform shovel;

    private SortingGroup playerSortingGroup;
    private SortingGroup enemySortingGroup;
    private SortingGroup shovelSortingGroup;
    public GameObject pausepanel;

    void Start()
    {
        playerSortingGroup = player.GetComponent<SortingGroup>();
        enemySortingGroup = enemy.GetComponent<SortingGroup>();
        shovelSortingGroup = shovel.GetComponent<SortingGroup>();
    }

    void Update()
    {
        // A higher sortingOrder draws in front, so when the player is above the enemy the enemy
        // covers it; at equal y the player and shovel go in front.
        if (player.position.y > enemy.position.y)
        {
            playerSortingGroup.sortingOrder = 0;
            enemySortingGroup.sortingOrder = 1;
            shovelSortingGroup.sortingOrder = 0;
        }
        else
        {
            playerSortingGroup.sortingOrder = 1;
            enemySortingGroup.sortingOrder = 0;
            shovelSortingGroup.sortingOrder = 1;
        }

        
    }
    public void playagain()
    {
        // LoadScene completes on a later frame, so setting the time scale after this call still
        // takes effect.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        Time.timeScale = 1;

    }
    public void oyunudurdur()
    {
        // Pausing and unpausing share this handler: showing the panel leaves the time scale at 0,
        // and hiding it sets 1 again.
        Time.timeScale = 0;
        if(!pausepanel.activeSelf)
        {
            pausepanel.SetActive(true);
        }
        else if(pausepanel.activeSelf)
        {
            pausepanel.SetActive(false);
            Time.timeScale = 1;
        }
        
    }
    public void anamenuyedon()
    {
        // Time scale is global, so it must be reset or the menu stays frozen after a pause.
        SceneManager.LoadScene("MainMenu");
        Time.timeScale = 1;
    }
    public void devamet()
    {
        pausepanel.SetActive(false);
        Time.timeScale=1;
    }
}
