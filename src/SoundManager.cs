/*
 * Plays clips from the Sounds/ resources through one shared AudioSource made on first use: effects
 * as one-shots and music as the source's looping clip, so new music replaces the old.
 */
using UnityEngine;

public class SoundManager {
	public static bool MusicEnabled = true;
	// Made again after a scene load has destroyed it.
	static AudioSource audioSource;

	static AudioSource GetAudioSource(){
		if(audioSource == null){
			audioSource = new GameObject("SoundManager").AddComponent<AudioSource>();
		}
		return audioSource;
	}

	public static void PlaySound(string name){
		GetAudioSource().PlayOneShot(Resources.Load<AudioClip>("Sounds/"+name));
	}

	public static void EnableMusic(bool enable,string musicName){
		AudioSource source = GetAudioSource();
		if(enable){
			source.clip = Resources.Load<AudioClip>("Sounds/"+musicName);
			source.loop = true;
			source.Play();
		}else{
			source.Stop();
		}
	}
}
