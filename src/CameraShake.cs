/*
 * Jitters a camera's local position around the point it had when enabled, driven by two static
 * values that any script can set. Each frame the offset is a random point in a sphere scaled by
 * shakeAmount, and both values decay by deltaTime times decreaseFactor.
 */
using System;
using UnityEngine;

public class CameraShake : MonoBehaviour
{

    public Transform camTransform;

    // How long the object should shake for.
    public static float shakeDuration = 0f;


    // Amplitude of the shake. A larger value shakes the camera harder.
    public static float shakeAmount = 0.7f;
    public float decreaseFactor = 1f;

    Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent<Transform>();
        }
    }

    void OnEnable()
    {
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shakeDuration > 0)
        {
            camTransform.localPosition = originalPos + UnityEngine.Random.insideUnitSphere * shakeAmount;

            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        // Only shakeAmount decides when the camera snaps back and both values are zeroed; for
        // example 0.7 with a factor of 1 lasts about 0.7 seconds.
        if (shakeAmount > 0)
        {
            shakeAmount -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeAmount = 0f;
            shakeDuration = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}
