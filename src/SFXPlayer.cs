/*
 * Keeps one table of named sound clips and plays them in two ways: music and the score-count loop
 * go through this object's own AudioSource, while effects each get a short-lived GameObject with
 * its own AudioSource. Awake fills the name-to-resource-path map, then Start loads every path with
 * Resources.Load, sets the on/off icons from PersistentData and starts the music. Every playback
 * method reads PersistentData.bMusicOn or bSoundOn, and the two toggle methods flip those flags.
 * Any method that indexes m_LoadedSounds by name needs Start to have run first.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class SFXPlayer : MonoBehaviour
{
	public float fBattleMusicVolume;
	
	/// <summary>
	/// StartMusic checks this before bStartFrontEndMusic, so when both are set the battle track is
	/// the one that plays.
	/// </summary>
	public bool bStartMusic; // Make sure this gets reset each time start music is called.
	public bool bStartFrontEndMusic;
	public AudioSource m_AudioSource;
	
	public UISprite MusicOnSprite;
	public UISprite MusicOffSprite;
	
	public UISprite SoundOnSprite;
	public UISprite SoundOffSprite;

	/// <summary>
	/// Holds the m_LoadedSounds key of the current track, and StopMusic looks it up by that key, so
	/// it must stay a key that loaded.
	/// </summary>
	public string sPlayingMusic = "MapMusic";
	
	public float fWinStingerVolume = 0.1f;

	 /// <summary>
	 /// Maps a short sound name to a Resources path without its file extension; Awake fills it and
	 /// Start reads it once.
	 /// </summary>
	 public Dictionary<string, string> m_PreloadSoundList = new Dictionary<string, string>();
	 /// <summary>
	 /// Holds only clips that loaded successfully, under their short names; RequestPreload also
	 /// adds clips here under the clip's own asset name.
	 /// </summary>
	 public Dictionary<string, AudioClip> m_LoadedSounds = new Dictionary<string, AudioClip>();

	/// <summary>
	/// Dictionary.Add throws on a repeated key, so each name here must be unique, though two names
	/// may point at one path, as "NoSelect" and "Exit" do.
	/// </summary>
	void Awake()
	{
		m_PreloadSoundList.Add("MapMusic", "Sounds/Mischievous_Map_loop");
		m_PreloadSoundList.Add("BattleMusic", "Sounds/Scheming Weasel faster");
		
		m_PreloadSoundList.Add("Fail", "Sounds/Lose");
		m_PreloadSoundList.Add("Win", "Sounds/Win");
		m_PreloadSoundList.Add("Tap", "Sounds/Button_Clicked");
		m_PreloadSoundList.Add("NoSelect", "Sounds/Paper_Crumple");
		m_PreloadSoundList.Add("Firework", "Sounds/Firework_1");
		m_PreloadSoundList.Add("ReadySetSound", "Sounds/Ready_Set");
		m_PreloadSoundList.Add("GoSound", "Sounds/Go");
		m_PreloadSoundList.Add("Buzzer", "Sounds/error");
		m_PreloadSoundList.Add("Scribbling", "Sounds/Pencil_Scribble_Loop");
		m_PreloadSoundList.Add("Cheer_A", "Sounds/Cheer_A");
		m_PreloadSoundList.Add("Cheer_B", "Sounds/Cheer_B");
		m_PreloadSoundList.Add("Cheer_C", "Sounds/Cheer_C");
		m_PreloadSoundList.Add("CashRegister", "Sounds/Cash_Register");
		m_PreloadSoundList.Add("Popup", "Sounds/Popup_Screen");
		m_PreloadSoundList.Add("Exit", "Sounds/Paper_Crumple");
		m_PreloadSoundList.Add("Wizard", "Sounds/Tutorial_Wizard");
		
		m_PreloadSoundList.Add("ScoreCount", "Sounds/Score_Count_loop");
		m_PreloadSoundList.Add("StarFill_1", "Sounds/Star_Fill_1"); 
		m_PreloadSoundList.Add("StarFill_2", "Sounds/Star_Fill_2"); 
		m_PreloadSoundList.Add("StarFill_3", "Sounds/Star_Fill_3");
		
		m_PreloadSoundList.Add("Level_Unlock", "Sounds/Level_Unlock");
		
		m_PreloadSoundList.Add("Piano_1", "Sounds/Letter_Tiles_01");
		m_PreloadSoundList.Add("Piano_2", "Sounds/Letter_Tiles_02");
		m_PreloadSoundList.Add("Piano_3", "Sounds/Letter_Tiles_03");
		m_PreloadSoundList.Add("Piano_4", "Sounds/Letter_Tiles_04");
		m_PreloadSoundList.Add("Piano_5", "Sounds/Letter_Tiles_05");
		m_PreloadSoundList.Add("Piano_6", "Sounds/Letter_Tiles_06");
		m_PreloadSoundList.Add("Piano_7", "Sounds/Letter_Tiles_07");
		m_PreloadSoundList.Add("Piano_8", "Sounds/Letter_Tiles_08");
		
		m_PreloadSoundList.Add("Marker", "Sounds/Marker_Scribble");
		
		m_PreloadSoundList.Add("Explosion", "Sounds/Snare");
		m_PreloadSoundList.Add("Erase", "Sounds/Erase_with_Poof");
		m_PreloadSoundList.Add("Turn_Update", "Sounds/Turn_Update");
		
		m_PreloadSoundList.Add("Summon", "Sounds/Summon");
		m_PreloadSoundList.Add("Split", "Sounds/Split");
		m_PreloadSoundList.Add("Double_Damage", "Sounds/Double_Damage");
		m_PreloadSoundList.Add("Freeze", "Sounds/Freeze");
		m_PreloadSoundList.Add("Death", "Sounds/Spell_Grim_Reaper_Death");
		m_PreloadSoundList.Add("Heal", "Sounds/Heal");
		m_PreloadSoundList.Add("Drain", "Sounds/Drain");
		m_PreloadSoundList.Add("Roulette", "Sounds/Rolodex_Spell");
		m_PreloadSoundList.Add("ClockAlarm", "Sounds/139958_soundmaker_clock-windup-bell-antique");
		m_PreloadSoundList.Add("Poison", "Sounds/Poison");
		m_PreloadSoundList.Add("Confuse", "Sounds/Confuse");
		m_PreloadSoundList.Add("Ink", "Sounds/Ink");
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start()
	{
		m_AudioSource = (AudioSource)FindObjectOfType(typeof(AudioSource));
    
		// A path that fails to load leaves its name out of m_LoadedSounds, so later indexer
		// lookups for that name throw KeyNotFoundException, while PlayNamedSound only logs it.
		foreach (string key in m_PreloadSoundList.Keys)
		{

			AudioClip newSound = (AudioClip)Resources.Load(m_PreloadSoundList[key],typeof(AudioClip));

			if (newSound != null)
			{
				m_LoadedSounds.Add(key, newSound);
			}
		}

        // Only the off state is set here; when a flag is on, the sprites keep whatever state the
        // scene gave them.
        if (!PersistentData.bSoundOn)
        {
            SoundOnSprite.enabled = false;
            SoundOffSprite.enabled = true;
        }

        if (!PersistentData.bMusicOn)
        {
            MusicOnSprite.enabled = false;
            MusicOffSprite.enabled = true;
        }
        
        StartMusic();
	}

	/// <summary>
	/// Plays nothing when music is off or neither start flag is set; either track loops at pitch 1
	/// and full volume, and its key is stored for StopMusic.
	/// </summary>
	public void StartMusic()
	{
		if(bStartMusic)
		{
            if (PersistentData.bMusicOn)
            {
                GetComponent<AudioSource>().clip = m_LoadedSounds["BattleMusic"];
                GetComponent<AudioSource>().loop = true;
                GetComponent<AudioSource>().pitch = 1;
                GetComponent<AudioSource>().volume = 1.0f;
                GetComponent<AudioSource>().Play();
            
                sPlayingMusic = "BattleMusic";
            }

		}
		else if(bStartFrontEndMusic)
		{
            if (PersistentData.bMusicOn)
            {
                GetComponent<AudioSource>().clip = m_LoadedSounds["MapMusic"];
                GetComponent<AudioSource>().loop = true;
                GetComponent<AudioSource>().pitch = 1;
                GetComponent<AudioSource>().volume = 1.0f;
                GetComponent<AudioSource>().Play();

                sPlayingMusic = "MapMusic";
            }
		}
	}
	
	/// <summary>
	/// The click goes through PlayNamedSound, so it depends on the sound-effects flag, not the
	/// music flag.
	/// </summary>
	public void MusicToggle()
	{
		// Play click sound
		PlayNamedSound("Tap", 0.2f, false);

		// Toggle music on/off
		if(PersistentData.bMusicOn == true)
		{
			PersistentData.bMusicOn = false;
			MusicOnSprite.enabled = false;
			MusicOffSprite.enabled = true;
			StopMusic();
		}
		else
		{
			PersistentData.bMusicOn = true;
			MusicOnSprite.enabled = true;
			MusicOffSprite.enabled = false;
			StartMusic();
		}
	}
	
	/// <summary>
	/// The click is played before the flag flips, so switching sound off still clicks and switching
	/// it on is silent.
	/// </summary>
	public void SoundToggle()
	{
		// Play click sound
		PlayNamedSound("Tap", 0.2f, false);
		
		// Toggle sound on/off
		if(PersistentData.bSoundOn == true)
		{
			PersistentData.bSoundOn = false;
			SoundOnSprite.enabled = false;
			SoundOffSprite.enabled = true;
		}
		else
		{
			SoundOnSprite.enabled = true;
			SoundOffSprite.enabled = false;
			PersistentData.bSoundOn = true;
		}
	}

	/// <summary>
	/// Puts the temporary object at this object's position. A non-looping clip is destroyed after
	/// clip.length seconds, for example about 1.5 s for a 1.5 s clip. A looping clip is never
	/// destroyed here, so whoever holds the returned AudioSource must stop it.
	/// </summary>
	private AudioSource PlaySoundClip(AudioClip clip, float fVolume, bool bLoop)
	{
		// Play Maximum in 3D space:
		GameObject tempAudio = new GameObject("TempAudio");
	
		tempAudio.transform.position = transform.position;
	
		var audioSource = tempAudio.AddComponent<AudioSource>(); // add an audio source
	
		audioSource.clip = clip; // define the clip
		
		if (bLoop)
		{
			audioSource.loop = true;
		}
		
		audioSource.volume = fVolume;
		
		audioSource.Play(); // start the sound

		if (!bLoop)
		{	
			GameObject.Destroy(tempAudio, clip.length); // destroy object after clip duration
		}
                            
		return audioSource; // return the AudioSource reference
	}
	
	/// <summary>
	/// Returns null when sound is off or the name is unknown, so callers must check for null before
	/// using the result; for example, PlayNamedSound("Tap", 0.2f) plays at volume 0.2 on a new
	/// temporary object.
	/// </summary>
	public AudioSource PlayNamedSound(string soundName, float volume = 1f, bool bLoop = false)
	{
        if (!PersistentData.bSoundOn) volume = 0;
		if(m_LoadedSounds == null)
		{
			Debug.Log("Sounds are not loaded!");
		}
				
		if(m_LoadedSounds.ContainsKey(soundName))
		{
			if ( PersistentData.bSoundOn )
				return PlaySoundClip (m_LoadedSounds [soundName], volume, bLoop);
		}
		else
		{
			Debug.Log("Named sound not found: " + soundName + "!");
		}
        
        return null;
    }
	
	/// <summary>
	/// Stores the clip under newSound.name, the asset's file name (for example "Sounds/Cheer_A"
	/// gives "Cheer_A"), not under a short name of the caller's choosing; a name already present is
	/// left unchanged.
	/// </summary>
	public void RequestPreload(string soundPath)
	{
			
		AudioClip newSound = (AudioClip)Resources.Load(soundPath,typeof(AudioClip));
		
		if (newSound != null)
		{
			if(m_LoadedSounds.ContainsKey(newSound.name))
			{
				return;
			}
			else
			{
				m_LoadedSounds.Add(newSound.name, newSound);
			}
		}
	}
	
	/// <summary>
	/// Works only on this object's AudioSource, using sPlayingMusic to choose the clip before
	/// stopping.
	/// </summary>
	public void StopMusic()
	{
		GetComponent<AudioSource>().clip = m_LoadedSounds[sPlayingMusic];
		GetComponent<AudioSource>().Stop();
	}
	
	/// <summary>
	/// Pitch scales playback speed, so 1.5 plays the battle track at one and a half times its
	/// normal speed; this does not call Play.
	/// </summary>
	public void SpeedUpMusic(float fSpeed)
	{
		GetComponent<AudioSource>().clip = m_LoadedSounds["BattleMusic"];
		GetComponent<AudioSource>().pitch = fSpeed;
	}
	
	/// <summary>
	/// Volume is set to 0.5 after Play, and loop keeps whatever value the source last had.
	/// </summary>
	public void StartScoreCount()
	{
        if (PersistentData.bSoundOn)
        {
            GetComponent<AudioSource>().clip = m_LoadedSounds["ScoreCount"];
            GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().volume = 0.5f;
        }
	}
	
	/// <summary>
	/// Stops only this object's AudioSource; looping effects started by PlayNamedSound run on their
	/// own objects and must be stopped through the AudioSource it returned.
	/// </summary>
	public void StopSound(string StopSoundName)
	{
		GetComponent<AudioSource>().clip = m_LoadedSounds[StopSoundName];
		GetComponent<AudioSource>().Stop();
	}

	public enum Fade {In, Out};
	
	/// <summary>
	/// Runs the fade as a coroutine on this MonoBehaviour, so the fade stops if this object is
	/// disabled or destroyed.
	/// </summary>
	public void StartFade(string soundName, Fade fadeType, float fadeTime, float fadeVolume)
	{
		StartCoroutine(FadeAudio(soundName, fadeType, fadeTime, fadeVolume));
	}
	
	/// <summary>
	/// Each frame moves i forward by deltaTime / fadeTime, and Lerp clamps the volume to the range
	/// from start to end. For example, fading in over 2 s to volume 0.8 gives about 0.4 after 1 s.
	/// A fade in calls Play first, and a fade out calls Stop once i passes 1. With a fadeTime of 0,
	/// step is infinite and the loop ends after one pass at the end volume.
	/// </summary>
	IEnumerator FadeAudio( string soundName, Fade fadeType, float fadeTime, float fadeVolume )
    {
		GetComponent<AudioSource>().clip = m_LoadedSounds[soundName];
    	var start = fadeType == Fade.In ? 0.0f     : fadeVolume;
    	var end   = fadeType == Fade.In ? fadeVolume : 0.0f;
		
		var i = 0.0f;
		var step = 1.0f/fadeTime;
		
		if(fadeType == Fade.In)
		{
			GetComponent<AudioSource>().Play();
		}
		
        while ( i <= 1.0f )
        {
	        i += step * Time.deltaTime;
            GetComponent<AudioSource>().volume = Mathf.Lerp(start, end, i);
            yield return new WaitForSeconds(step * Time.deltaTime);
        }
		
		if(fadeType == Fade.Out)
		{
			GetComponent<AudioSource>().Stop();
		}
    }
}
