using UnityEngine;

/// <summary>
/// Subtracts each entering Projectile's damage from its health, calls Hit on the projectile, and
/// destroys itself at zero or below. For example, 150 health and 50-damage projectiles means the
/// third hit destroys it.
/// </summary>
public class OdinTrigger : MonoBehaviour {

    public float odinHealth = 150;

    void OnTriggerEnter2D (Collider2D col)
    {
        Projectile projectile = col.gameObject.GetComponent<Projectile>();

        if (projectile)
        {
            odinHealth -= projectile.GetDamage();
            projectile.Hit();
            if (odinHealth <= 0)
            {
                Destroy(gameObject);
            }
        }


        
    }
}
