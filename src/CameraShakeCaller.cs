using UnityEngine;

public class CameraShakeCaller : MonoBehaviour
{

    public float ProjectileShakeDuration = .08f;
    public float ProjectileShakeAmount = 0.1f;

    // Start is called before the first frame update
    void Start()
    {
        // Writes the shared statics once, so every CameraShake instance shakes briefly at scene
        // start.
        CameraShake.shakeDuration = ProjectileShakeDuration;
        CameraShake.shakeAmount = ProjectileShakeAmount;
    }

    // Update is called once per frame
    void Update()
    {

            
        
    }
}
