using System.Collections.Generic;
using UnityEngine;

namespace Galrarel
{
	/// <summary>
	/// Background music and sound effects. Sounds are named by their key in sound_info (name and
	/// loop); the clips come from Resources "sound/name". The player's settings (enableBgm,
	/// enableSfx) decide whether anything is heard. Pause and resume nest: music plays again when
	/// every pause has been resumed.
	/// </summary>
	[Version("v4")]
	public class SoundControl : MonoBehaviour
	{
		static SoundControl _me;

		AudioSource bgm;
		readonly List<AudioSource> fxs = new List<AudioSource>();
		int pauseCount;

		static SoundControl me
		{
			get
			{
				if (_me == null) {
					GameObject go = new GameObject("SoundControl");
					DontDestroyOnLoad(go);
					_me = go.AddComponent<SoundControl>();
				}
				return _me;
			}
		}

		void Awake()
		{
			bgm = gameObject.AddComponent<AudioSource>();
			bgm.loop = true;
		}

		void OnDestroy()
		{
			if (_me == this) _me = null;
		}

		/// <summary>
		/// Plays an effect on a free source and returns that source (null when effects are off or the
		/// key is empty), so a looping effect can be stopped by its caller.
		/// </summary>
		public static AudioSource PlayFxs(string key, float volume = 1f)
		{
			if (string.IsNullOrEmpty(key) || !ReefPrefs.enableSfx) return null;
			bool loop;
			AudioClip clip = LoadClip(key, out loop);
			if (clip == null) return null;

			AudioSource source = me.GetFreeSource();
			source.clip = clip;
			source.loop = loop;
			source.volume = volume;
			source.Play();
			return source;
		}

		public static void PlayBgm(string key, bool fade = false)
		{
			bool loop;
			PlayBgm(LoadClip(key, out loop), fade);
		}

		public static void PlayBgm(AudioClip clip, bool fade = false)
		{
			SoundControl sc = me;
			if (clip == null) return;
			if (sc.bgm.clip == clip && sc.bgm.isPlaying) return;
			sc.bgm.clip = clip;
			sc.pauseCount = 0;
			if (!ReefPrefs.enableBgm) return;
			sc.bgm.Play();
			sc.Fade(fade, 1f, null);
		}

		public static void StopBgm(bool fade = false)
		{
			SoundControl sc = me;
			sc.Fade(fade, 0f, () => sc.bgm.Stop());
		}

		public static void PauseBgm(bool fade = false)
		{
			SoundControl sc = me;
			sc.pauseCount++;
			if (sc.pauseCount > 1) return;
			sc.Fade(fade, 0f, () => sc.bgm.Pause());
		}

		public static void ResumeBgm(bool fade = false)
		{
			SoundControl sc = me;
			if (sc.pauseCount == 0) return;
			sc.pauseCount--;
			if (sc.pauseCount > 0 || sc.bgm.clip == null || !ReefPrefs.enableBgm) return;
			sc.bgm.UnPause();
			sc.Fade(fade, 1f, null);
		}

		static AudioClip LoadClip(string key, out bool loop)
		{
			loop = false;
			if (string.IsNullOrEmpty(key)) return null;
			string name = key;
			SoundData data = SoundSheet.sheet.GetItem(key);
			if (data != null) {
				name = data.name;
				loop = data.loop > 0;
			}
			return Resources.Load<AudioClip>("sound/" + name);
		}

		AudioSource GetFreeSource()
		{
			for (int i = 0; i < fxs.Count; i++) {
				if (!fxs[i].isPlaying) return fxs[i];
			}
			AudioSource source = gameObject.AddComponent<AudioSource>();
			fxs.Add(source);
			return source;
		}

		void Fade(bool fade, float to, System.Action onEnd)
		{
			LeanTween.cancel(gameObject);
			if (!fade) {
				bgm.volume = to;
				if (onEnd != null) onEnd();
				return;
			}
			LeanTween.value(gameObject, bgm.volume, to, 0.5f)
				.setOnUpdate((float v) => { bgm.volume = v; })
				.setOnComplete(() => { if (onEnd != null) onEnd(); });
		}
	}
}
