/*
 * Each key press toggles the pause screen and switches the time scale between 0 and 1.
 */
using UnityEngine;

public class Pause : MonoBehaviour
{
	public GameObject PauseScreen;

	private bool _isPaused;

	private void Update()
	{
		if (Input.anyKeyDown) {
			_isPaused = !_isPaused;
			PauseScreen.SetActive(_isPaused);
			Time.timeScale = Time.timeScale == 0 ? 1 : 0;
		}
	}
}
