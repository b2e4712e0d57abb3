// Stands in for Unity's UnityEngine.Video: nothing is decoded. A VideoPlayer keeps its values; Prepare readies it,
// Play runs its time on the frame loop (unscaled) until the clip's length (a short default clip if none is set),
// then it stops and raises loopPointReached.
using UnityEngine;

namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        public double length { get; set; } = 1.0;
    }

    public sealed class VideoPlayer : MonoBehaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler loopPointReached;

        public VideoClip clip { get; set; }
        public bool isPrepared { get; private set; }
        public bool isPlaying { get; private set; }
        public double time { get; set; }

        public AudioSource GetTargetAudioSource(ushort trackIndex)
        {
            var source = GetComponent<AudioSource>();
            return source != null ? source : gameObject.AddComponent<AudioSource>();
        }

        public void Prepare()
        {
            if (clip == null) clip = new VideoClip();
            isPrepared = true;
        }

        public void Play()
        {
            Prepare();
            isPlaying = true;
        }

        void Update()
        {
            if (!isPlaying) return;
            time += Time.unscaledDeltaTime;
            if (time < clip.length) return;
            isPlaying = false;
            if (loopPointReached != null) loopPointReached(this);
        }
    }
}
