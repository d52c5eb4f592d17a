/*
 * Spawns random explosion prefabs at random points after the player's first shot, removing each
 * after 6 seconds.
 */
using UnityEngine;

public class ExplosionController : MonoBehaviour
{
		public Transform[] explosionPoints;
		public GameObject[] explosion;
		private GameObject currentExplosion;
		private int bombIndex;
		private float waitTime;

		void Start ()
		{
				// Integer ranges exclude the upper bound, so the first blast is due 2 to 4 seconds
				// after start and later ones come 1 to 3 seconds apart.
				waitTime = Time.time + Random.Range (2, 5);
		}
	
		void Update ()
		{
				if (PlayerPrefs.GetInt ("FirstFire", 0) == 0)
						return;
				if (Time.time > waitTime) {
						bombIndex = Random.Range (0, explosion.Length);
						currentExplosion = (GameObject)Instantiate (explosion [bombIndex], explosionPoints [Random.Range (0, explosionPoints.Length)].position, Quaternion.identity);
						Destroy (currentExplosion, 6);
						waitTime = Time.time + Random.Range (1, 4);
				}
		}
}
