// Stand-in for the engine (UnityEngine): audio clips read from WAV files, sources that play for
// the clip's length, and WWW for local files. Nothing is heard.
using System;
using System.IO;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        private bool playing;
        private float playStart;
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;

        /// <summary>
        /// A source plays its clip for the clip's length at its pitch, or for ever when it loops.
        /// </summary>
        public bool isPlaying
        {
            get { return playing && clip != null && (loop || (Time.time - playStart) * pitch < clip.length); }
        }

        public void Play()
        {
            playing = true;
            playStart = Time.time;
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            GameObject go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }

    /// <summary>
    /// Reads a local file given as a file:/// address, at once.
    /// </summary>
    public class WWW : IDisposable
    {
        public readonly string url;

        public WWW(string url)
        {
            this.url = url;
        }

        public bool isDone
        {
            get { return true; }
        }

        /// <summary>
        /// The clip's length comes from the WAV header: sample rate, channels, bits per sample
        /// and the size of the data chunk. A file that is not there throws.
        /// </summary>
        public AudioClip GetAudioClip()
        {
            string path = url.StartsWith("file:///") ? url.Substring(8) : url;
            byte[] data = File.ReadAllBytes(path);
            int channels = BitConverter.ToInt16(data, 22);
            int sampleRate = BitConverter.ToInt32(data, 24);
            int bits = BitConverter.ToInt16(data, 34);
            int offset = 12;
            while (offset + 8 <= data.Length && System.Text.Encoding.ASCII.GetString(data, offset, 4) != "data")
                offset += 8 + BitConverter.ToInt32(data, offset + 4);
            int size = BitConverter.ToInt32(data, offset + 4);
            return new AudioClip { name = Path.GetFileNameWithoutExtension(path), length = (float)size / (sampleRate * channels * (bits / 8)) };
        }

        public void Dispose()
        {
        }
    }
}
