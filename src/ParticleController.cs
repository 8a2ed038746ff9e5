/*
 * After each particle system update, sets every live particle to one fixed speed while keeping its
 * direction.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour {

    [HideInInspector]
    internal ParticleSystem partSys;
    
    private void Start()
    {
        partSys = GetComponent<ParticleSystem>();
    }
    void LateUpdate()
    {
        // Paused (timeScale 0): nothing moves, and the multiplier below would divide by zero.
        if (Time.timeScale == 0f)
            return;
        ParticleSystem.Particle[] particles = new ParticleSystem.Particle[partSys.particleCount];
        int count = partSys.GetParticles(particles);
        
        // The speed is 4 / (timeScale · 0.8): 5 at timeScale 1 and 2.5 at timeScale 2.
        float multiplier = 4/(Time.timeScale*0.8f);

        for (int i = 0; i < count; i++)
        {
            // A particle at rest stays at rest, because normalizing a zero vector gives zero.
            particles[i].velocity = particles[i].velocity.normalized * multiplier;
        }
        
        partSys.SetParticles(particles, count);
    }
}
