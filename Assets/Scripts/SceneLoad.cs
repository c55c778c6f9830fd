/*
 * Loads NextScene after DelayInSeconds, or at once on any key press.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class SceneLoad : MonoBehaviour {

	public float DelayInSeconds;

	public string NextScene;

	void Awake() {
		// A delay of zero or less starts no timed load, leaving only the key press.
		if (DelayInSeconds > 0) {
			StartCoroutine(LoadAfterDelay(DelayInSeconds));
		}
	}

	private void Update()
	{

		if (Input.anyKeyDown && NextScene != null)
		{
			Load ();
		}
	}

	public void Load()
	{
		SceneManager.LoadScene(NextScene);
	}

	IEnumerator LoadAfterDelay(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		Load ();
	}
}
