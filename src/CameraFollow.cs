using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform player; // Oyuncunun transform'u
    public float minX, maxX, minY, maxY; // Kameranın hareket limitleri

    void Start()
    {
        
    }

    void Update()
    {
        
    }

    /// <summary>
    /// Runs after all Update calls, so the camera uses the player's position for this frame.
    /// </summary>
    void LateUpdate()
    {
        if (player != null)
        {
            // Oyuncunun pozisyonunu sınırlayıcı alanlar içinde tut
            float x = Mathf.Clamp(player.position.x, minX, maxX);
            // Clamping keeps the view inside the limits; if a min exceeds its max, Mathf.Clamp
            // returns the min.
            float y = Mathf.Clamp(player.position.y, minY, maxY);

            // Kameranın pozisyonunu güncelle
            transform.position = new Vector3(x, y, transform.position.z);
        }
    }
}
