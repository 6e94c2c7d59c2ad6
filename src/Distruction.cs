/*
 * Replaces this object with destroyedVersion spawned at its position and rotation.
 */
using UnityEngine;

public class Distruction : MonoBehaviour
{
    public GameObject destroyedVersion;
    public void Explosion()
    {
        Instantiate(destroyedVersion, transform.position, transform.rotation);
        Destroy(gameObject);
    }
}
