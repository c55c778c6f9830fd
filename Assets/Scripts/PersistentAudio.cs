/*
 * Keeps its audio object across scene loads until a scene whose build index is at least
 * StopAtScene, then stops and destroys it.
 */
using UnityEngine;

public class PersistentAudio : MonoBehaviour
{
	private AudioSource _audio;

	public int StopAtScene = 100;

	private void Awake()
	{
		_audio = GetComponent<AudioSource>();
		DontDestroyOnLoad(gameObject);
	}

	private void OnLevelWasLoaded(int level)
	{
		if (level >= StopAtScene) {
			_audio.Stop();
			Destroy(gameObject);
		}
	}
}
