/*
 * Plays looping background music and one-shot answer effects, keeping volume levels in
 * PlayerPrefs. Awake reads the stored levels and applies them to this object's source and its
 * "SoundEffect" child; setSound changes and saves them. Effects go through NGUITools.PlaySound, so
 * they follow NGUITools.soundVolume, which setSound keeps in step.
 */
using UnityEngine;

namespace BookGame{
	public class SoundManager : MonoBehaviour {
		public static SoundManager instance = null;

		private AudioSource source;
		private AudioSource sourceEffect;

		public AudioClip bgmBook;
		public AudioClip bgmAnswer;

		public AudioClip seRight;
		public AudioClip seWrong;
		public AudioClip seGold;
		public AudioClip sePass;

		public float volumeSound = 1f;
		public float volumeSE = 1f;

		public enum SoundEffect
		{
			AnswerRight,
			AnswerWrong,
			Gold,
			AnswerPass
		}

		void Awake(){
			instance = this;
			source = GetComponent<AudioSource> ();
			// Needs a child named "SoundEffect" holding an AudioSource, or Awake throws.
			sourceEffect = this.transform.Find ("SoundEffect").GetComponent<AudioSource> ();

			if (PlayerPrefs.HasKey ("Volume")) {
				volumeSound = PlayerPrefs.GetFloat ("Volume");
			}
			if (PlayerPrefs.HasKey ("VolumeEffect")) {
				volumeSE = PlayerPrefs.GetFloat ("VolumeEffect");
			}
			// This replaces the value read from "VolumeEffect", so effects start at
			// NGUITools.soundVolume.
			volumeSE = NGUITools.soundVolume;

			source.volume = volumeSound;
			sourceEffect.volume = volumeSE;
		}

		//play bgmBook if panel is empty 
		public void playBgm(string panel = ""){
			AudioClip clip;
			switch(panel){
			case "AnswerPanel":
			case "Pvp11Panel":
				clip = bgmAnswer;
				break;
			default:
				clip = bgmBook;
				break;
			}
			// Restarts only on a clip change: moving from "AnswerPanel" to "Pvp11Panel" keeps
			// bgmAnswer playing.
			if (source.clip != clip) {
				source.clip = clip;
				source.loop = true;
				source.Play ();
			}
		}

		public void stop(){
			source.Stop ();
			// Clearing the clip lets the next playBgm restart even the same music.
			source.clip = null;
		}

		public void playerSe(SoundEffect se){
			switch(se){
			case SoundEffect.AnswerRight:
				NGUITools.PlaySound (seRight);
				break;
			case SoundEffect.AnswerWrong:
				NGUITools.PlaySound (seWrong);
				break;
			case SoundEffect.Gold:
				NGUITools.PlaySound (seGold);
				break;
			case SoundEffect.AnswerPass:
				NGUITools.PlaySound (sePass);
				break;
			}
		}

		public void setEnable(bool e){
			GetComponent<AudioSource> ().enabled = e;
		}

		public void setSound(float s, float se)
		{	
			volumeSound = s;
			PlayerPrefs.SetFloat ("Volume", s);
			source.volume = volumeSound;

			volumeSE = se;
			sourceEffect.volume = volumeSE;
			NGUITools.soundVolume = volumeSE;

			PlayerPrefs.Save ();
		}
	}
}
