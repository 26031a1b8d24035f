/*
 * Once the game is complete, writes the current score and the earned discipline into their text
 * meshes every frame. It also shows the high-score label if a new high score was set.
 */
using UnityEngine;

public class GameOverScore : MonoBehaviour {

	public tk2dTextMesh scoreText;
	public tk2dTextMesh highScoreText;
    public tk2dTextMesh disciplineText;
	
	public GameCompleteController gameCompleteController;

	void Update () {
		
		if(gameCompleteController.gameComplete) {
			
			ScoreController scoreController = ScoreController.Instance;
			
			scoreText.text = scoreController.CurrentScore.ToString();
			scoreText.Commit();

            disciplineText.text = "X" + scoreController.DisciplineEarned;
            disciplineText.Commit();
            
			
			// The label is only switched on here, never back off.
			if(scoreController.NewHighScore) {
				highScoreText.gameObject.SetActive(true);
			}
		}
	}
}
