/*
 * Shows the final score and freezes game time, then lets the player reload the game or menu scene
 * with time and the shared pause flag restored.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public Text pointsText;

    public void Setup(int score)
    {
		gameObject.SetActive(true);
        Time.timeScale = 0f;
        pointsText.text = score.ToString() + " Victims Saved";
    }

    public void Restart()
    {
		gameObject.SetActive(false);
		Time.timeScale = 1f;
		PauseMenu.GameIsPaused = false;
		SceneManager.LoadScene("Game");
    }

    public void MainMenu()
    {
		Time.timeScale = 1f;
		PauseMenu.GameIsPaused = false;
		SceneManager.LoadScene("Menu");
    }
}
