/*
 * Applies the hero's attack: on a trigger touch with an object whose tag contains "Enemy", it
 * deals damageToGive and flags that enemy's controller as hit.
 */
using UnityEngine;

public class PlayerAttack : MonoBehaviour
{
    #region "Attributes"

    public int damageToGive;
    #endregion

    #region "Functions"

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag.Contains("Enemy"))
        {
            other.gameObject.GetComponent<EnemyHealthManager>().TakeDamage(this.damageToGive);

            other.gameObject.GetComponent<EnemyController>().takeDamage = true;   
        }
    }
    #endregion
}
