using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the scenes as the example does: loads them through the host's builders, then runs frames, keys, axes and clicks.
public abstract class Play
{
    protected static void Load(string scene)
    {
        Scenes.Register();
        Time.timeScale = 1;
        Input.axes.Clear();
        SceneManager.LoadScene(scene);
        Engine.Step(0.02f);
        Engine.Step(0.02f);
    }

    protected static void Wait(float seconds)
    {
        for (int i = 0; i < System.Math.Round(seconds / 0.02f); i++) Engine.Step(0.02f);
    }

    protected static void Press(KeyCode key)
    {
        Input.keysDown.Add(key);
        Engine.Step(0.02f);
    }

    protected static T Find<T>() => Object.FindObjectOfType<T>();
    protected static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
    protected static PlayerController Player => Find<PlayerController>();

    // An enemy that stands still, since nothing gives it the player to follow.
    protected static EnemyFollow StillEnemy(float x, float y) =>
        Object.Instantiate(Find<WaveSystem>().EnemyPrefab, new Vector3(x, y, 0), Quaternion.Euler(0, 0, 0)).GetComponent<EnemyFollow>();

    protected static EnemyFollow[] Enemies => Engine.Components<EnemyFollow>().ToArray();
}
