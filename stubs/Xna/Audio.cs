// Stand-in for XNA Framework 3.1 (Microsoft.Xna.Framework.Audio): the XACT files are named and not read; a cue
// prints "cue NAME" when it plays and "cue NAME stopped" when it stops.
using System;

namespace Microsoft.Xna.Framework.Audio
{
    public enum AudioStopOptions { Immediate }

    public class AudioEngine
    {
        public AudioEngine(string settingsFile) { }

        public void Update() { }
    }

    public class WaveBank
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename) { }
    }

    public class SoundBank
    {
        public SoundBank(AudioEngine audioEngine, string filename) { }

        public Cue GetCue(string name) => new Cue(name);
    }

    public class Cue
    {
        private readonly string _name;

        internal Cue(string name) => _name = name;

        public void Play() => Console.WriteLine("cue " + _name);
        public void Stop(AudioStopOptions options) => Console.WriteLine("cue " + _name + " stopped");
    }
}
