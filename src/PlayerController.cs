/*
 * Controls the player: Update turns the movement axes into rigidbody velocity and mirrors the
 * sprite and particle effect. Keys 1 and 2 switch between shovel and gun, and Space swings the
 * shovel or fires a bullet from limited ammo. Trigger handlers apply damage zones, health packs
 * and ammo packs, and a coroutine keeps draining health while the player stays in a zone. Another
 * coroutine spawns packs at random points, and at zero health the player freezes and the game-over
 * panel appears 3 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
   
    public float Speed;
    private float speedX;
    private float speedY;
    private Rigidbody2D rb;
    private bool isRunning;
    private Animator playerAnimator;
    public ParticleSystem MYparticleSystem;
    public Animator hitShovelAnimator;
    public float PlayerHealth = 100;
    public Slider slider;
    bool istakingdamage = false;
    CapsuleCollider2D playerCollider;
    public GameObject GameOverPanel;
    private bool GunActive;
    private bool ShovelActive;
    public GameObject Shovel;
    public GameObject Effect;
    public GameObject Gun;
    public float bulletSpeed = 5f;
    public GameObject Bullet;
    public Transform BulletSpawnPoint;
    /// <summary>
    /// Remaining bullets: starts at 5, drops by one per shot and rises by 10 per ammo pack, with no
    /// upper limit.
    /// </summary>
    int KalanMermi;
    public Text kalanMermitxt;
    public GameObject redPanel;
    private bool isFacingRight = true;
    public float displayTime = 0.3f;
    private Coroutine takingDamageCoroutine;
    public GameObject HealthPackPrefab;
    public GameObject AmmoPackPrefab;
    public Transform[] spawnPoints;
    public float spawnInterval = 5f;
    public float maxSpawnOffset = 0.5f;
    /// <summary>
    /// Packs on the field, counted against maxActivePacks; raised on spawn and lowered only when
    /// the player picks one up.
    /// </summary>
    private int activePacksCount = 0;
    private int maxActivePacks = 5; 
    public AudioClip deathClip;
    public AudioClip ammoPackSound;
    public AudioClip damageClip;
    private AudioSource audioSource;

    
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        playerAnimator = GetComponent<Animator>();
        slider.value = 100;
        playerCollider = GetComponent<CapsuleCollider2D>();
        ShovelActive = true;
        GunActive=false;
        KalanMermi = 5;
        audioSource = GetComponent<AudioSource>();
        StartCoroutine(SpawnHealthAndAmmoPacks());

    }

    void Update()
    {

        kalanMermitxt.text = KalanMermi.ToString();
        // GetAxisRaw returns -1, 0 or 1, so with Speed 4 diagonal input gives a velocity of (4,
        // 4), with no normalising.
        speedX = Input.GetAxisRaw("Horizontal") * Speed;
        speedY = Input.GetAxisRaw("Vertical") * Speed;
        // Visibility follows the flags from the previous frame, because the key checks below run
        // after these calls.
        Shovel.SetActive(ShovelActive);
        Effect.SetActive(ShovelActive);
        Gun.SetActive(GunActive);
        if (Input.GetKeyDown(KeyCode.Alpha1))
        {
            ShovelActive = true;
            GunActive = false;
        }
        if(Input.GetKeyDown(KeyCode.Alpha2))
        {
            ShovelActive=false;
            GunActive=true;
        }



        rb.velocity = new Vector2(speedX, speedY);
        isRunning = speedX != 0 || speedY != 0;
        playerAnimator.SetBool("isRunning", isRunning);

        // Only horizontal input changes facing; with speedX at zero the last scale, particle
        // rotation and isFacingRight stay.
        if (speedX > 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
            MYparticleSystem.transform.rotation = Quaternion.Euler(-238f, -90f, 90f);
            isFacingRight = true;

        }
        else if (speedX < 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
            MYparticleSystem.transform.rotation = Quaternion.Euler(-238f, 90f, 90f);
            isFacingRight = false;

        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            if (ShovelActive)
            {

                hitShovelAnimator?.SetTrigger("HitShovel");

                   
                if (MYparticleSystem != null)
                {
                   
                    // Stopping first lets a new swing restart the effect from its beginning.
                    if (MYparticleSystem.isPlaying)
                    {
                        MYparticleSystem.Stop();
                    }

                   
                    MYparticleSystem.Play();
                }

            }
            if (GunActive && KalanMermi > 0)
            {
                GameObject bullet = Instantiate(Bullet, BulletSpawnPoint.position, BulletSpawnPoint.rotation);
                Rigidbody2D bulletRb = bullet.GetComponent<Rigidbody2D>();
                // The bullet flies along BulletSpawnPoint.right or its opposite, chosen by
                // isFacingRight, and is turned 90 degrees the matching way.
                if (isFacingRight)
                {
                    bullet.transform.rotation = Quaternion.Euler(0, 0, -90f);
                    bulletRb.velocity = BulletSpawnPoint.right * bulletSpeed;
                }
                else
                {
                    bullet.transform.rotation = Quaternion.Euler(0, 0, 90f);
                    bulletRb.velocity = -BulletSpawnPoint.right * bulletSpeed;
                }
                KalanMermi--;
            }

        }
        

        // PlayerDied disables this component, so this check fires only once.
        if(PlayerHealth<=0)
       {
            PlayerDied();
       }
    }



    private void OnTriggerEnter2D(Collider2D other)
    {

        if(other.CompareTag("HasarAlanı"))
        {
            PlayerHealth-= 10;
            slider.value -= 10;
            FlashRed();
            PlayDamageSound();
        }

        if(other.CompareTag("HealthPack"))
        {
            if (audioSource != null && ammoPackSound != null)
        {
            audioSource.PlayOneShot(ammoPackSound);
        }
            // Healing is capped at 100: 70 becomes 100 and 50 becomes 90. The slider is then
            // copied from health rather than adjusted.
            PlayerHealth = Mathf.Min(PlayerHealth + 40, 100); // Canı artır
            slider.value = PlayerHealth; // Canı güncelle
            Destroy(other.gameObject); // Pack'i yok et
            DecreaseActivePacksCount();
        
        }
        if(other.CompareTag("AmmoPack"))
        {
            if (audioSource != null && ammoPackSound != null)
        {
            audioSource.PlayOneShot(ammoPackSound);
        }
            KalanMermi+=10;
            Destroy(other.gameObject);
            DecreaseActivePacksCount();
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        // The handle check keeps at most one draining coroutine alive at a time.
        if (collision.CompareTag("HasarAlanı") && !istakingdamage && takingDamageCoroutine == null)
        {
           
            // The routine deals its first 10 at once and then 10 every 1.5 seconds, on top of the
            // 10 already taken in OnTriggerEnter2D.
            takingDamageCoroutine = StartCoroutine(CanAzaltRoutine(10, 1.5f));
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("HasarAlanı"))
        {
            istakingdamage = false;
            if (takingDamageCoroutine != null)
            {
                StopCoroutine(takingDamageCoroutine);
                takingDamageCoroutine = null;
            }
        }
    }
    public void FlashRed()
    {
        redPanel.SetActive(true);
        // Invoke finds the method by name, so renaming HideRed breaks the flash; each call
        // schedules its own hide.
        Invoke("HideRed", displayTime);
    }

    void HideRed()
    {
        redPanel.SetActive(false);
    }
    IEnumerator CanAzaltRoutine(int damageAmount, float interval)
    {
        istakingdamage = true;
        // The loop ends only when istakingdamage turns false or OnTriggerExit2D stops the
        // coroutine.
        while(istakingdamage)
        {
            PlayerHealth -= damageAmount;
            slider.value -= damageAmount;
            FlashRed();

            yield return new WaitForSeconds(interval);
        }
    }
    private void PlayerDied()
    {
       
        hitShovelAnimator?.SetTrigger("Dead");
        playerCollider.enabled = false;
        // Coroutines keep running on a disabled component, so GameOverpaneli still shows the panel
        // 3 seconds later.
        this.enabled = false;
        rb.velocity = Vector2.zero;
        Destroy(Gun);
        audioSource.PlayOneShot(deathClip);
        StartCoroutine(GameOverpaneli());
    }

    IEnumerator GameOverpaneli()
    {
        yield return new WaitForSeconds(3);
        GameOverPanel.SetActive(true);
    }
    IEnumerator SpawnHealthAndAmmoPacks()
    {
        // Spawns alternate endlessly. With spawnInterval 5, a health pack may appear at 5 s, an
        // ammo pack at 10 s and another health pack at 15 s, each skipped while the count is at
        // the cap of 5.
        while (true)
        {
            yield return new WaitForSeconds(spawnInterval);

            if (activePacksCount < maxActivePacks)
            {
                Transform spawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];
                // Each axis is shifted by a random value in [-maxSpawnOffset, maxSpawnOffset], so
                // with 0.5 the pack lands within a 1 by 1 square around the point.
                Vector3 spawnOffset = new Vector3(Random.Range(-maxSpawnOffset, maxSpawnOffset), Random.Range(-maxSpawnOffset, maxSpawnOffset), 0);
                Instantiate(HealthPackPrefab, spawnPoint.position + spawnOffset, spawnPoint.rotation);
                activePacksCount++;
            }

            yield return new WaitForSeconds(spawnInterval);

            if (activePacksCount < maxActivePacks)
            {
                Transform spawnPoint = spawnPoints[Random.Range(0, spawnPoints.Length)];
                Vector3 spawnOffset = new Vector3(Random.Range(-maxSpawnOffset, maxSpawnOffset), Random.Range(-maxSpawnOffset, maxSpawnOffset), 0);
                Instantiate(AmmoPackPrefab, spawnPoint.position + spawnOffset, spawnPoint.rotation);
                activePacksCount++;
            }
        }
    }
    public void DecreaseActivePacksCount()
    {
        activePacksCount--;
    }

    private void PlayDamageSound()
    {
        audioSource.PlayOneShot(damageClip);
    }

}
