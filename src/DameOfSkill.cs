using UnityEngine;

/// <summary>
/// The damage a skill's hit object deals, or on a "healing" zone the HP it restores. Nothing sets
/// it in code: each skill level is its own prefab, so the value is set in the inspector on the
/// object that carries the skill tag ("varus", "hold", "thunder", "healing"). The units and
/// CharacterDetectSkill read it when that collider touches them.
/// </summary>
public class DameOfSkill : MonoBehaviour {
	public float Dame;
}
