/*
 * Keeps five enemy slots filled. Each frame, any slot whose instance is gone gets a fresh copy of
 * its prefab at its own spawn point, with no rotation.
 */
using UnityEngine;

public class EnemySpawnController_Level4 : MonoBehaviour
{
		public GameObject enemy1;
		public GameObject enemy2;
		public GameObject enemy3;
		public GameObject enemy4;
		public GameObject enemy5;

		public GameObject enemyIns1;
		public GameObject enemyIns2;
		public GameObject enemyIns3;
		public GameObject enemyIns4;
		public GameObject enemyIns5;

		public Transform InsPoint1;
		public Transform InsPoint2;
		public Transform InsPoint3;
		public Transform InsPoint4;
		public Transform InsPoint5;

		private void Start ()
		{
		}

		private void Update ()
		{
				//Respawn1
				if (enemyIns1 == null) {
						// Unity's null check turns true once the enemy is destroyed, so with the
						// 5-second Destroy on death, a replacement appears about 5 seconds later.
						enemyIns1 = (GameObject)Instantiate (enemy1, InsPoint1.position, Quaternion.identity);
				}
				//Respawn2
				if (enemyIns2 == null) {
						enemyIns2 = (GameObject)Instantiate (enemy2, InsPoint2.position, Quaternion.identity);
				}
				//Respawn3
				if (enemyIns3 == null) {
						enemyIns3 = (GameObject)Instantiate (enemy3, InsPoint3.position, Quaternion.identity);
				}				
				//Respawn4
				if (enemyIns4 == null) {
						enemyIns4 = (GameObject)Instantiate (enemy4, InsPoint4.position, Quaternion.identity);
				}
				//Respawn5
				if (enemyIns5 == null) {
						enemyIns5 = (GameObject)Instantiate (enemy5, InsPoint5.position, Quaternion.identity);
				}
		}
}
