/*
 * Damages anything staying inside its trigger by sending Damage upwards, with one cooldown of
 * damageDelay seconds shared by all colliders.
 */
using UnityEngine;

public class SimpleFire : MonoBehaviour
{
    [SerializeField]
    private int damage = 10;
    [SerializeField]
    private float damageDelay = 1.0f;

    private float lastDamageTime;

    private void OnTriggerStay(Collider other)
    {
        DoDamage(other);
    }



    private void DoDamage(Collider other)
    {
        if (Time.time > lastDamageTime + damageDelay)
        {
            other.SendMessageUpwards("Damage", damage);

            lastDamageTime = Time.time;
        }
    }

}
