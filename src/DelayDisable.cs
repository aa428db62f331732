/*
 * Deactivates its object a set time after each enable: 1.5 s for ParticleBaseBlow or
 * effectThunderShoot names, 2 s for ParticleUpgrade, 0.7 s for effectBaseDame or EffectThunderBlow
 * names, and 0.5 s otherwise.
 */
using UnityEngine;

public class DelayDisable : MonoBehaviour
{
	void OnEnable () 
	{
		if(gameObject.name == "ParticleBaseBlow" || gameObject.name.Contains("effectThunderShoot"))
		{
			Invoke("DisableParticle",1.5f);
		}
		else if(gameObject.name == "ParticleUpgrade")
		{
			Invoke("DisableParticle",2f);
		}
		else if(gameObject.name == "effectBaseDame" || gameObject.name.Contains("EffectThunderBlow"))
		{
			Invoke("DisableParticle",0.7f);
		}
		else
		{
			Invoke("DisableParticle",0.5f);
		}
	}

	void DisableParticle()
	{
		gameObject.SetActive(false);
	}
}
