using UnityEngine;

/// <summary>
/// The burst on one cell that a booster blasts. Each blast gets its own copy, which destroys itself
/// once its particles are done.
/// </summary>
public class RYEachCellblastEffect : MonoBehaviour
{
	[SerializeField]
	private ParticleSystem m_blastParticles;
	[SerializeField]
	private ParticleSystem m_sparkParticles;

	private const float kLifeTime = 1f;

	/// <summary>
	/// With inWithSparks the sparks burst too.
	/// </summary>
	public void StartParticleAnimation(bool inWithSparks)
	{
		gameObject.SetActive(true);
		m_blastParticles.Play();
		if (inWithSparks)
		{
			m_sparkParticles.Play();
		}
		Destroy(gameObject, kLifeTime);
	}
}
