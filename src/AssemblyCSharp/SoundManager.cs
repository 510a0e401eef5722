/*
 * Plays the game's sound effects and the device vibration from one object that lasts across scene
 * loads. Awake keeps the first SoundManager as the shared instance and destroys later copies. Each
 * StartAudio method sends its assigned clip through Play to the single Source.
 */
using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Lasting sound player: each StartAudio... plays its clip through one AudioSource.
	/// </summary>
	public class SoundManager : MonoBehaviour
	{
		/// <summary>
		/// Set by the first Awake; callers reach the sounds through it.
		/// </summary>
		public static SoundManager instance = null;

		public AudioSource Source;
		public AudioClip ClickSound;
		public AudioClip OtherWinnerSound;
		public AudioClip MyPackSound;
		public AudioClip SimpleShowSound;
		public AudioClip HammerSound;
		public AudioClip SideShowAcDcSound;
		public AudioClip TurnCoinSound;

		void Awake ()
		{
			if (instance == null)
				instance = this;
			else if (instance != this)
				Destroy (gameObject);
			DontDestroyOnLoad (gameObject);
		}

		/// <summary>
		/// Swapping the clip and calling Play restarts Source, so a new sound cuts off whichever
		/// one is still playing.
		/// </summary>
		void Play (AudioClip clip)
		{
			Source.clip = clip;
			Source.Play ();
		}

		public void StartAudioClickSound () { Play (ClickSound); }
		public void StartAudioOtherWinnerSound () { Play (OtherWinnerSound); }
		public void StartAudioMyPackSound () { Play (MyPackSound); }
		public void StartAudioSimpleShowSound () { Play (SimpleShowSound); }
		public void StartAudioHammerSound () { Play (HammerSound); }
		public void StartAudioSideShowAcDcSound () { Play (SideShowAcDcSound); }
		public void StartAudioTurnCoinSound () { Play (TurnCoinSound); }

		public void vibrate ()
		{
			Handheld.Vibrate ();
		}
	}
}
