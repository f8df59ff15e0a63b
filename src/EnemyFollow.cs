/*
 * Drives one enemy: each frame it walks straight toward the assigned player and mirrors its sprite
 * to face the way it moves. Each trigger contact with a Shovel- or Bullet-tagged object costs 30
 * health, and bullets are destroyed on contact. At zero health it plays the death animation and
 * shuts off its damage object, collider, rigidbody and own Update. Three seconds later it reports
 * to WaveSystem.instance and hides itself.
 */
using System.Collections;
using UnityEngine;

public class EnemyFollow : MonoBehaviour
{
    public Transform player; 
    public float speed = 2.0f; 
    private Vector3 originalScale; 

    public Animator Enemy0;
    public int Enem0Health = 100;
    public GameObject hasaralanı;
    public AudioClip EnemydamageClip;
    private AudioSource audioSource;
    void Start()
    {
        originalScale = transform.localScale;
        Enemy0 = GetComponent<Animator>();
        audioSource = GetComponent<AudioSource>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag=="Shovel")
        {
            Enemy0.SetTrigger("HithWithShovel");
            // Starting at 100, three hits leave 10 and a fourth brings health to -20, which the
            // check in Update treats as dead.
            Enem0Health-=30;
            PlayDamageSound();
        }
        if(other.gameObject.tag=="Bullet")
        {
            Enemy0.SetTrigger("HithWithShovel");
            Enem0Health-=30;
            Destroy(other.gameObject);
            PlayDamageSound();
        }
    }



    void Update()
    {
        
        if (player != null)
        {
           
            Vector3 direction = player.position - transform.position;
            direction.Normalize();

            
            transform.position += direction * speed * Time.deltaTime;

            
            // When direction.x is exactly zero the previous scale is kept.
            if (direction.x < 0)
            {
                transform.localScale = new Vector3(-originalScale.x, originalScale.y, originalScale.z);
            }
            else if (direction.x > 0)
            {
                transform.localScale = new Vector3(originalScale.x, originalScale.y, originalScale.z);
            }
        }

    if(Enem0Health<=0)
        {
            Rigidbody2D rb = GetComponent<Rigidbody2D>();
            CapsuleCollider2D cl = GetComponent<CapsuleCollider2D>();
            Enemy0.SetTrigger("Dead");
            hasaralanı.SetActive(false);
            // Disabling this component stops Update, so the death branch runs once; the coroutine
            // started below keeps running.
            enabled = false;
            cl.enabled = false;
            Destroy(rb);
            StartCoroutine(DestroyEnemy());
        }
    }

    private void PlayDamageSound()
    {
        if (EnemydamageClip != null)
        {
            audioSource.PlayOneShot(EnemydamageClip);
        }
    }



    IEnumerator DestroyEnemy()
    {
        yield return new WaitForSeconds(3);
        WaveSystem.instance.EnemyDestroyed();
        gameObject.SetActive(false);
    }
}
