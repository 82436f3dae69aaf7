/*
 * Spins about z at Speed times pitch degrees a second; Idle stops spinning and Reset zeroes the
 * angle.
 */
using UnityEngine;

public class VinylScript : MonoBehaviour
{
    public float Speed = 180f;

    private float _pitch;

    void Update()
    {
        transform.Rotate(0, 0, Speed * _pitch * Time.deltaTime);
    }

    public void Rotate(float pitch)
    {
        _pitch = pitch;
    }

    public void Idle()
    {
        _pitch = 0;
    }

    public void Reset()
    {
        transform.localEulerAngles = Vector3.zero;
    }
}
