/*
 * Plays menu music, or cycles through the in-game clips in order, on a persisting AudioSource that
 * ignores listener volume; it starts muted when configuration disables music.
 */
using UnityEngine;

public class MusicController : MonoBehaviour {

	
	[SerializeField]
	private AudioClip MenuMusic;
	
	[SerializeField]
	private AudioClip[] IngameMusic;
	
	private int indiceIngameMusic;
	
	void Start () {
		
		
		DontDestroyOnLoad(this.gameObject);
		
		this.audio.ignoreListenerVolume = true;

		indiceIngameMusic = 0;
		
		setMenuMusic();
		
		if(!Configuration.Instance.getMusic()) this.audio.volume = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	public void setInGameMusic()
	{	
		this.audio.clip = IngameMusic[indiceIngameMusic];
		this.audio.Play();
		
		indiceIngameMusic++;
		
		// Wraps around, e.g. with 3 clips index 2 plays and resets to 0.
		if( indiceIngameMusic == IngameMusic.Length)
		{
			indiceIngameMusic = 0;
		}
	}
	
	
	
	public void setMenuMusic()
	{	
		this.audio.clip = MenuMusic;
		this.audio.Play();
	}
}
