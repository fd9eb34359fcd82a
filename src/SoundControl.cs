/*
 * Plays sounds loaded from the Sounds resource folder, doing nothing while Player.main.SoundOpen
 * is 1, so Player.main must exist first and Init must run before Instance is used. Each PlaySound
 * call adds a new AudioSource at half volume to this GameObject and lists it in audioSources,
 * which Update scans to destroy sources that have stopped. The looping background track uses the
 * single BG source, replaced on each PlaySoundBG and retuned by SetBGPitch.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 声音管理
/// </summary>
public class SoundControl : MonoBehaviour
{
	public static SoundControl Instance;

	AudioSource BG;
	public void Init(){
		Instance = this;
	}

	public void PlaySound(string s,float _pitch=1){
		if (Player.main.SoundOpen == 1) {
			return;
		}
        ResourceManager.LoadRes(ResourceDefine.Sounds + s, (object[] args) =>
        {
            AudioClip a = args[0] as AudioClip;
            AudioSource audioSource = gameObject.AddComponent<AudioSource>();
            audioSources.Add(audioSource);
            audioSource.clip = a;
            audioSource.volume = 0.5f;
            audioSource.pitch = _pitch;
            audioSource.Play();
        }
        );
	}

    public void PlaySoundBG(string s, float _pitch = 0)
    {
        if (Player.main.SoundOpen == 1)
        {
            return;
        }
        if(BG != null)
        {
            StopBG();
        }
        ResourceManager.LoadRes(ResourceDefine.Sounds + s, (object[] args) =>
        {
            AudioClip a = args[0] as AudioClip;
            BG = gameObject.AddComponent<AudioSource>();
            BG.loop = true;
            BG.clip = a;
            BG.pitch = _pitch;
            BG.Play();
        }
        );
    }

    public void SetBGPitch( float _pitch = 0)
    {
        if (Player.main.SoundOpen == 1)
        {
            return;
        }
        if(BG == null)
        {
            return;
        }
        BG.pitch = _pitch;
    }

    public void StopBG()
    {
        // Destroys only the AudioSource component; the GameObject and its other sources stay.
        Destroy(BG);
    }

    List<AudioSource> audioSources = new List<AudioSource>();
	AudioSource needToDestroy;
	void Update(){
		for (int i = 0; i < audioSources.Count; i++) {
			needToDestroy = audioSources [i];
			if (!needToDestroy.isPlaying) {
				audioSources.Remove (needToDestroy);
				Destroy(needToDestroy);
			}
		}
	}
}
