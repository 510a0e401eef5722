// The lasting objects the login scene holds (GameController, PhotonManager, SoundManager,
// LogManager), created as the scene would create them; each keeps itself across scenes.
using AssemblyCSharp;
using UnityEngine;

namespace Example
{
	public static class Singletons
	{
		public static void Build ()
		{
			if (PhotonManager.Instance == null)
				Lasting<PhotonManager> ("PhotonManager");
			if (GameController.Instance == null)
				Lasting<GameController> ("GameController");
			if (SoundManager.instance == null) {
				GameObject sound = new GameObject ("SoundManager");
				sound.SetActive (false);
				SoundManager manager = sound.AddComponent<SoundManager> ();
				manager.Source = sound.AddComponent<AudioSource> ();
				manager.ClickSound = Clip ("click");
				manager.OtherWinnerSound = Clip ("other_winner");
				manager.MyPackSound = Clip ("my_pack");
				manager.SimpleShowSound = Clip ("simple_show");
				manager.HammerSound = Clip ("hammer");
				manager.SideShowAcDcSound = Clip ("side_show_ac_dc");
				manager.TurnCoinSound = Clip ("turn_coin");
				sound.SetActive (true);
			}
			if (LogManager.instance == null)
				Lasting<LogManager> ("LogManager");
		}

		static void Lasting<T> (string name) where T : Component
		{
			new GameObject (name).AddComponent<T> ();
		}

		/// <summary>Blank placeholder sound: the stand-in engine plays nothing.</summary>
		static AudioClip Clip (string name)
		{
			AudioClip clip = new AudioClip ();
			clip.name = name;
			return clip;
		}
	}
}
