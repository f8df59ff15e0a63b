/*
 * Opens a hit window for the shovel: Space enables the shovel's BoxCollider2D for throwDuration
 * seconds. isThrowing ignores further presses until the window closes and the collider is disabled
 * again.
 */
using UnityEngine;
using System.Collections;

public class Shovellcollider : MonoBehaviour
{
    public GameObject shovel;
    public float throwDuration = 0.5f; 
    private BoxCollider2D shovelCollider;
    private bool isThrowing;
    void Start()
    {
        shovelCollider = shovel.GetComponent<BoxCollider2D>();
        shovelCollider.enabled = false; 
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Space) && !isThrowing)
        {
            StartCoroutine(ThrowShovel());
        }
    }

    IEnumerator ThrowShovel()
    {
        isThrowing = true;
        shovelCollider.enabled = true;
        yield return new WaitForSeconds(throwDuration);
        shovelCollider.enabled = false;
        isThrowing = false;
    }
}
