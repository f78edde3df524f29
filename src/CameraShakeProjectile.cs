using UnityEngine;

public class CameraShakeProjectile : MonoBehaviour
{
    public Animator CamerShakeAnimator;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ShakeCamera()
    {
        // The trigger name must match an Animator parameter exactly.
        CamerShakeAnimator.SetTrigger("CameraShakeTrigger");
    }
}
