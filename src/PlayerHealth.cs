using UnityEngine;

/// <summary>
/// The player's health. It starts full; enemy fire and fire zones lower it, and the level fails
/// once when it runs out.
/// </summary>
public class PlayerHealth : MonoBehaviour
{
		public float totalHealth = 100f;
		public float currentHealth;

		//Get the guicontroller
		private GUIController guiController;

		private void Start ()
		{
				currentHealth = totalHealth;
				guiController = GameObject.Find ("GUIController").GetComponent<GUIController> ();
		}

		public void TakeDamage (float damage)
		{
				if (currentHealth > 0) {
						currentHealth -= damage;
						if (currentHealth <= 0) {
								currentHealth = 0;
								guiController.isLevelFail = true;
						}
				}
		}

		//Sent by SimpleFire while the player stands in its fire zone
		private void Damage (int damage)
		{
				TakeDamage (damage);
		}
}
