/*
 * Refills each slot of currentEnemies from spawnEnemies at the matching spawnPositions entry
 * whenever its instance is gone; the three arrays share indexes.
 */
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
		public GameObject[] currentEnemies;
		public GameObject[] spawnEnemies;
		public Transform[] spawnPositions;
	
		void Start ()
		{
		}
	
		void Update ()
		{
				for (int i=0; i<spawnEnemies.Length; i++) {
						if (currentEnemies [i] == null) {
								currentEnemies [i] = (GameObject)Instantiate (spawnEnemies [i], spawnPositions [i].position, Quaternion.identity);
						}
				}
		}
}
