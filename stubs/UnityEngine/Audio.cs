// Stand-in for the Unity engine: clips and sources. There is no sound device: Play writes a line.
using System.Numerics;
using MathNet.Numerics.IntegralTransforms;

namespace UnityEngine
{
    public enum FFTWindow
    {
        Triangle
    }

    public class AudioClip : Object
    {
        internal float[] data;
        internal int channels, frequency;

        internal int samples => data.Length / channels;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, data = new float[lengthSamples * channels], channels = channels, frequency = frequency };

        public void SetData(float[] data, int offsetSamples) => data.CopyTo(this.data, offsetSamples * channels);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake;
        float playedAt = float.NaN;

        public void Play()
        {
            playedAt = Time.time;
            Console.WriteLine($"{gameObject.name}: {clip.name}");
        }

        // The sample that plays now, or -1 when the clip has ended or nothing was played.
        int position
        {
            get
            {
                if (clip == null || float.IsNaN(playedAt))
                    return -1;
                var sample = (int)((Time.time - playedAt) * clip.frequency);
                return loop ? sample % clip.samples : sample < clip.samples ? sample : -1;
            }
        }

        public bool isPlaying => position >= 0;

        // Magnitudes of the 2 × samples.Length clip samples from the playing position, divided by
        // samples.Length, so that bin k stands for k × frequency / (2 × samples.Length) Hz.
        public void GetSpectrumData(float[] samples, int channel, FFTWindow window)
        {
            var start = position;
            var n = samples.Length;
            var signal = new Complex[2 * n];
            for (var i = 0; start >= 0 && i < signal.Length; i++)
            {
                var sample = loop ? (start + i) % clip.samples : start + i;
                signal[i] = sample < clip.samples ? clip.data[sample * clip.channels + channel] : 0;
            }
            Fourier.Forward(signal, FourierOptions.Matlab);
            for (var k = 0; k < n; k++)
                samples[k] = (float)(signal[k].Magnitude / n);
        }
    }
}
