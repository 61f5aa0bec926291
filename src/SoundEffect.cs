/*
 * Builds a pool of AudioSources for each configured effect during Awake, then plays or stops them
 * by category. Each effect gets as many AudioSources on this GameObject as its instances value.
 * They are stored in src at the same index as in effects, so effects[i], src[i] and activeIndex[i]
 * all describe one effect. PlaySoundEffects plays every effect whose category matches, cycling
 * through its pool in turn. StopSoundEffects stops the whole pool. Pools are built once, so
 * effects added after Awake get no sources.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SoundEffect : MonoBehaviour
{
	[Serializable]public struct s_audio {
		[TooltipAttribute("Category du son, il sera joue que dans certain cas")]
		public Enums.e_soundCategory category;
		[TooltipAttribute("Clip du son a jouer")]
		public AudioClip clip;
		[TooltipAttribute("Volume du son au lancement")]
		public float volume;
		[TooltipAttribute("Le son ce joue en boucle ?")]
		public bool loop;
		[TooltipAttribute("Jouer le son a la creation de l'objet ?")]
		public bool playAwake;
		[TooltipAttribute("Ajouter des pitchs randoms pour ce son ?")]
		public bool randomPitch;
		[TooltipAttribute("Si cochee le son est rejoue du debut lors de son appel, sinon le laisse se terminer")]
		public bool overrideSounds;
		[TooltipAttribute("Nombre d'instance d'un son, pour une superposition")]
		public int instances;
	}
	
	PitchRandomizer pitchRand;
	[TooltipAttribute("Liste des sons et de leurs parametres")]
	public List<s_audio> effects = new List<s_audio> ();
	/// <summary>
	/// One entry per effect, in effects order, pairing its category with its pool of sources.
	/// </summary>
	List<KeyValuePair<Enums.e_soundCategory, AudioSource[]>> src = new List<KeyValuePair<Enums.e_soundCategory, AudioSource[]>> ();
	/// <summary>
	/// For each effect, the pool slot that the next play will use.
	/// </summary>
	int[] activeIndex;
	
	void Awake ()
	{
		// Reuses an existing PitchRandomizer or adds one, so pitchRand is set before any play.
		if (this.GetComponent<PitchRandomizer>() == null) {
			pitchRand = this.gameObject.AddComponent<PitchRandomizer>();
		} else {
			pitchRand = this.GetComponent<PitchRandomizer>();
		}

		activeIndex = new int[effects.Count];

		for (int i = 0; i < effects.Count; i++) {
			activeIndex[i] = 0;
			AudioSource[] Sources = new AudioSource[effects[i].instances];

			for (int j = 0; j < effects[i].instances; j++) {
				Sources[j] = this.gameObject.AddComponent<AudioSource>();
					
				Sources[j].clip = effects[i].clip;
				Sources[j].volume = effects[i].volume;
				Sources[j].loop = effects[i].loop;
				Sources[j].playOnAwake = effects[i].playAwake;

				if (effects[i].playAwake) {
					Sources[j].Play();
				}
			}

			src.Add(new KeyValuePair<Enums.e_soundCategory, AudioSource[]>(effects[i].category, Sources));
		}
	}

	public void PlaySoundEffects (Enums.e_soundCategory category)
	{
		for (int i = 0; i < src.Count; i++) {
			if (src[i].Key == category) {
				// An effect with zero instances has an empty pool and is never played.
				if (effects[i].instances > 0) {
					// If the next slot is still playing and override is off, this effect is
					// skipped and its index does not advance. With override on, that same source
					// restarts.
					if (src[i].Value[activeIndex[i]].isPlaying) {
						if (!effects[i].overrideSounds) {
							continue;
						}
					}

					if (pitchRand) {
						if (effects[i].randomPitch) {
							src[i].Value[activeIndex[i]].pitch = pitchRand.GetRandomPitch ();
						}
					}
					src[i].Value[activeIndex[i]].Play ();
					// Round-robin advance: with 3 instances the slot goes 0, 1, 2, 0.
					activeIndex[i] = (activeIndex[i] == effects[i].instances - 1 ? 0 : activeIndex[i] + 1);
				}
			}
		}
	}

	public void StopSoundEffects (Enums.e_soundCategory category)
	{
		for (int i = 0; i < src.Count; i++) {
			if (src[i].Key == category) {
				for (int j = 0; j < effects[i].instances; j++) {
					src[i].Value[j].Stop ();
				}
			}
		}
	}
}
