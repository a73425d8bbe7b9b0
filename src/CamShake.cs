/*
 * Shake adds a random offset of up to shakeIntensity to local position; DefaultTransform snaps
 * back to DefaultPos's world position.
 */
using UnityEngine;

public class CamShake : MonoBehaviour
{
    public float shakeIntensity = 0.1f;
    public Transform DefaultPos;
    
    public void Shake()
    {
        transform.localPosition += Random.insideUnitSphere * shakeIntensity;
    }

    public void DefaultTransform()
    {
        transform.position = DefaultPos.position; 
    }
}
