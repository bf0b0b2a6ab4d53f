// Stand-in for the Unity engine, which can't be had here: audio sources and clips. Nothing is heard;
// a source knows what it plays since when, so GetOutputData gives the clip's samples.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        float[] data;
        int samples;
        int channels;
        int frequency;

        /// <summary>Host: a silent clip of lengthSamples samples per channel.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, data = new float[lengthSamples * channels] };

        /// <summary>Host: writes interleaved samples from offsetSamples on.</summary>
        public bool SetData(float[] data, int offsetSamples)
        {
            Array.Copy(data, 0, this.data, offsetSamples * channels, Math.Min(data.Length, this.data.Length - offsetSamples * channels));
            return true;
        }

        internal float Sample(float seconds, int index, int channel)
        {
            int frame = (int)(seconds * frequency) - index;
            return frame >= 0 && frame < samples ? data[frame * channels + channel] : 0;
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public float pitch = 1;
        public AudioClip clip;
        AudioClip playing;
        float playedFrom;

        public void Play()
        {
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip clip)
        {
            playing = clip;
            playedFrom = Time.time;
        }

        /// <summary>The last samples.Length samples played so far, times volume; zeros where nothing plays.</summary>
        public void GetOutputData(float[] samples, int channel)
        {
            for (int i = 0; i < samples.Length; i++)
            {
                samples[i] = playing ? playing.Sample(Time.time - playedFrom, samples.Length - i, channel) * volume : 0;
            }
        }
    }
}
