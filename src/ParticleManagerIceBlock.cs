/*
 * Switches the particles object on or off; neither method does anything else.
 */
using UnityEngine;

public class ParticleManagerIceBlock : MonoBehaviour
{
    public GameObject particles;

    public void ActivateParticles()
    {
        particles.SetActive(true);
    }

    public void DeactivateParticles()
    {
        particles.SetActive(false);
    }
}
