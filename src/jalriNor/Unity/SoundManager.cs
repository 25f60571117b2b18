using UnityEngine;

namespace jalriNor.Unity
{
	/// <summary>
	/// Keeps which music plays and logs it; the audio device is not part of this code.
	/// </summary>
	public class SoundManager
	{
		public static readonly SoundManager Instance = new SoundManager();

		public string music;

		public void PlayMusic(string name)
		{
			music = name;
			Debug.Log("Music " + name);
		}

		public void StopAllMusic()
		{
			music = null;
			Debug.Log("Music stopped");
		}
	}
}
