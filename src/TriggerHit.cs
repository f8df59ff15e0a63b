using UnityEngine;

/// <summary>
/// Empty behaviour: Start and Update do nothing.
/// </summary>
public class TriggerHit : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
