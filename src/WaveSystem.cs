/*
 * Runs enemy waves: on start it finds the player and the SpawnPoint-tagged objects, then starts
 * wave 1 after one second. Each wave spawns its enemyCount enemies at random spawn points, hands
 * them the player transform and counts them. EnemyFollow reports each death through the static
 * instance, and when the count reaches zero the next wave begins 3 seconds later. Each started
 * wave number is shown in a banner and saved as HighScore if it beats the stored value.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;


public class WaveSystem : MonoBehaviour
{
    public static WaveSystem instance;
    public Text wave;
    public Text enemyCountText;
    public GameObject waveText;

    [System.Serializable]
    public class Wave
    {
        public int enemyCount;
        
    }

    public Wave[] waves;
    private int currentWaveIndex = 0;
    private int activeEnemies = 0;

    public GameObject EnemyPrefab;
    private Transform playerTransform;
    private Transform[] spawnPoints;

    public AudioClip waveStartClip;
    private AudioSource audioSource;

    void Awake()
    {
        // Only the first WaveSystem becomes instance; later ones destroy their GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
        audioSource = GetComponent<AudioSource>();

    }

    void Start()
    {
        playerTransform = GameObject.FindGameObjectWithTag("Player").transform;

        spawnPoints = GameObject.FindGameObjectsWithTag("SpawnPoint").Select(go => go.transform).ToArray();

        StartCoroutine(WaveTextRoutine(1));
        Invoke("StartNextWave", 1f);
    }

    private void Update()
    {
        
    }



    IEnumerator WaveTextRoutine(int waveNumber)
    {
        wave.text = "WAVE " + waveNumber.ToString() +"\nGET READY!";
        waveText.SetActive(true);

        yield return new WaitForSeconds(3f);
        waveText.SetActive(false);
    }

    

    void SpawnEnemy(Vector3 position, Quaternion rotation)
    {
        GameObject enemy = Instantiate(EnemyPrefab, position, rotation);
        EnemyFollow enemyFollow = enemy.GetComponent<EnemyFollow>();
        enemyFollow.player = playerTransform;
        activeEnemies++;
        UpdateEnemyCountText();
    }

    public void StartNextWave()
    {
        // currentWaveIndex counts started waves and is raised first, so it reads as the 1-based
        // wave number. With 3 waves, the third call spawns waves[2] and saves 3, and a fourth call
        // only logs.
        if (currentWaveIndex < waves.Length)
        {
            currentWaveIndex++;
            StartCoroutine(WaveTextRoutine(currentWaveIndex));
            SpawnWave(waves[currentWaveIndex - 1]);
            SaveHighScore(currentWaveIndex);
            if (waveStartClip != null && audioSource != null)
            {
             audioSource.PlayOneShot(waveStartClip);
            }
        }
        else
        {
            Debug.Log("Tüm dalgalar tamamlandı!");
        }
    }

    void SpawnWave(Wave wave)
    {
        for (int i = 0; i < wave.enemyCount; i++)
        {
            // Random.Range with ints excludes the upper bound, so any spawn point can be picked,
            // the same one repeatedly included.
            Transform spawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];
            SpawnEnemy(spawnPoint.position, spawnPoint.rotation);
        }
    }

    public void EnemyDestroyed()
    {
        activeEnemies--;
        UpdateEnemyCountText();
        // A wave with enemyCount 0 spawns nothing, so no death is reported and the next wave never
        // starts.
        if (activeEnemies <= 0)
        {
            StartCoroutine(WaitAndStartNextWave());
        }
    }

    private IEnumerator WaitAndStartNextWave()
    {
        yield return new WaitForSeconds(3f);
        StartNextWave();
    }

    private void UpdateEnemyCountText()
    {
        enemyCountText.text = "Enemies Remaining: " + activeEnemies.ToString();
    }
    private void SaveHighScore(int waveIndex)
    {
        int highScore = PlayerPrefs.GetInt("HighScore", 0); // Kaydedilmiş en yüksek skoru al
        if (waveIndex > highScore)
        {
            PlayerPrefs.SetInt("HighScore", waveIndex); // Yeni skoru kaydet
            PlayerPrefs.Save(); // PlayerPrefs'i kaydet
        }
    }

}
