using UnityEngine;

/// <summary>
/// Adds points for each enemy hit that FPSController flags, and keeps the best score in
/// PlayerPrefs so that it outlives the scene.
/// </summary>
public class ScoreController : MonoBehaviour
{
		public static bool isScoreUpdate;
		public int scorePerHit = 100;
		public int currentScore;
		public int bestScore;

		private void Start ()
		{
				bestScore = PlayerPrefs.GetInt ("bestScore", 0);
		}

		private void Update ()
		{
				if (isScoreUpdate) {
						currentScore += scorePerHit;
						isScoreUpdate = false;
						if (currentScore > bestScore) {
								bestScore = currentScore;
								PlayerPrefs.SetInt ("bestScore", bestScore);
						}
				}
		}
}
