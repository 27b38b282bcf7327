using UnityEngine;

public class PauseButton : MonoBehaviour
{
    public GameObject pausePanel;

    public void OnClickPause()
    {
        // Freezes the frames; the pause panel's buttons set the time scale back to 1.
        Time.timeScale = 0.0f;
        pausePanel.SetActive(true);
    }
}
