/*
 * Button handlers that pause or resume by setting the time scale and toggling the pause panel,
 * load named scenes, or quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI : MonoBehaviour {
	public GameObject pause;
	public void Pause()
	{
		// A time scale of zero freezes time-scaled updates and physics until Pauseclose restores
		// it to 1.
		Time.timeScale = 0;
		pause.SetActive (true);
	}

	public void Pauseclose()
	{
		Time.timeScale = 1;
		pause.SetActive (false);
	}
	public void StartEngine()
	{
		SceneManager.LoadScene("Track");
	}
    public void StartEngineU()
    {
        SceneManager.LoadScene("New Game");
    }
    public void Exit()
	{
		Application.Quit ();
	}
    public void Help()
    {
        SceneManager.LoadScene("Help");
    }
    public void StartHelp()
    {
        SceneManager.LoadScene("Main Menu");
    }
}
