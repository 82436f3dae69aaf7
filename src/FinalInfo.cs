using UnityEngine;
using UnityEngine.UI;

public class FinalInfo : MonoBehaviour
{
    public GameObject nextLevelButton;
    public string winMessage = "You won!";
    public string lostMessage = "You lose!";
    public Text finalLabel;
    public Text scoresLabel;

    // Active the next level button if the player won
    void OnEnable()
    {
        // Scores is -1 when the game ended through OnEnd(bool); the last line then hides the score
        // panel.
        int scores = GameMenu.Instance.Scores;
        bool won = GameMenu.Instance.Won;
        // The next-level button needs a win, a level list and a level that is not the last.
        nextLevelButton.SetActive(!GameMenu.Instance.isLastLevel && LevelsInfo.HasLevels && won);
        finalLabel.text = won ? winMessage : lostMessage;
        scoresLabel.text = scores.ToString();
        scoresLabel.transform.parent.gameObject.SetActive(scores >= 0);
	}
}
