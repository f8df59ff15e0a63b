/*
 * Keeps one AudioManager alive across scene loads and toggles global sound. The Instance getter
 * finds an existing one or creates one on demand. ToggleMute flips soundlinee's active state
 * together with the listener volume.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    private static AudioManager instance;
    public GameObject soundlinee;
    private bool isMuted = false;

    public static AudioManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<AudioManager>();
                if (instance == null)
                {
                    instance = new GameObject("AudioManager").AddComponent<AudioManager>();
                }
            }
            return instance;
        }
    }

    private void Awake()
    {
        // A later copy destroys itself, so the first one, kept through scene loads by
        // DontDestroyOnLoad, stays the single instance.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    public void ToggleMute()
    {
        if (!soundlinee.activeSelf)
        {
            soundlinee.SetActive(true);
        }
        else
        {
            soundlinee.SetActive(false);
        }
        isMuted = !isMuted;
        // AudioListener.volume is global, so 0 silences every source in the scene.
        AudioListener.volume = isMuted ? 0 : 1;
    }
}
