using UnityEngine;

/// <summary>
/// Plays the background music (looping) and sound effects from Resources paths such as
/// "music/btnCommon". The two volumes (true = music, false = effects) are kept in PlayerPrefs
/// under "mainVolume" and "effectVolume", 1 by default. addMusicManager adds it; GetInstance is
/// null until then.
/// </summary>
public class audioManager : MonoBehaviour
{
	private static audioManager instance;
	private AudioSource mainSource;
	private AudioSource effectSource;

	public static audioManager GetInstance()
	{
		return instance;
	}

	void Awake()
	{
		instance = this;
		mainSource = gameObject.AddComponent<AudioSource>();
		mainSource.loop = true;
		effectSource = gameObject.AddComponent<AudioSource>();
	}

	public void PlayMainMuisc(string resPath)
	{
		mainSource.clip = Resources.Load(resPath) as AudioClip;
		mainSource.volume = GetVolume(true);
		mainSource.Play();
	}

	public void PlaySoundEffect(string resPath)
	{
		effectSource.PlayOneShot(Resources.Load(resPath) as AudioClip, GetVolume(false));
	}

	public float GetVolume(bool isMain)
	{
		return PlayerPrefs.GetFloat(isMain ? "mainVolume" : "effectVolume", 1);
	}

	public void SetVolume(float v, bool isMain)
	{
		PlayerPrefs.SetFloat(isMain ? "mainVolume" : "effectVolume", v);
		if (isMain)
			mainSource.volume = v;
	}
}
