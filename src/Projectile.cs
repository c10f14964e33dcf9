/*
 * Holds a damage value and destroys its own GameObject when Hit is called.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
	public float damage = 100f;

	public float GetDamage ()
	{
		return damage;
	}
	
	public void Hit ()
	{
		Destroy(gameObject);
	}
}
