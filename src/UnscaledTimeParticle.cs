using UnityEngine;

#pragma warning disable 618

public class UnscaledTimeParticle : MonoBehaviour
{
	private ParticleSystem particles;
	private bool wasSimulated;


	private void Awake()
	{
		particles = GetComponent<ParticleSystem>();
	}

	private void Start()
	{
	}

	// Use unscaled delta time for the particles when the time scale is near zero
	private void Update()
	{
		if (particles != null)
		{
			if (Time.timeScale < 0.01f)
			{
				// With restart false, the particles advance from their current state instead of
				// rewinding.
				particles.Simulate(Time.unscaledDeltaTime, withChildren: true, restart: false);
				wasSimulated = true;
			}
			else if (wasSimulated)
			{
				// When time scale leaves near zero, normal playback restarts once and emission is
				// turned back on.
				particles.Play();

                ParticleSystem.EmissionModule emission = particles.emission;

                emission.enabled = true;				
				wasSimulated = false;
			}
		}
	}
}
