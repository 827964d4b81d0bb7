// Stand-in for the UnityEngine engine API (not Unity's code): the built-in components the game
// uses besides physics and UI — AudioSource and Camera. Nothing is heard or drawn; they keep
// their state.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool mute;
		public float pitch = 1f;
		public bool loop;
		public bool playOnAwake = true;
		bool playing;
		double startedAt;

		// A clip stops by itself after its length (real time) unless it loops.
		public bool isPlaying { get { return playing && (loop || Time.unscaledNow - startedAt < clip.length); } }

		public void Play()
		{
			if (!isActiveAndEnabled || clip == null) return;
			playing = true;
			startedAt = Time.unscaledNow;
		}
		public void Stop() { playing = false; }
		// A one-shot does not change isPlaying.
		public void PlayOneShot(AudioClip oneShot) { }

		internal override void EngineEnable() { if (playOnAwake) Play(); }
		internal override void EngineDisable() { playing = false; }
	}

	public class Camera : Behaviour
	{
	}
}
