using UnityEngine;

/// <summary>
/// Empty behaviour with no logic in the shown code.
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
