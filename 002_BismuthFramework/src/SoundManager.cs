using Microsoft.Xna.Framework.Audio;

namespace Bismuth.Framework
{
    /// <summary>
    /// Holds XACT's engine and banks; the audio engine is to be updated once a frame.
    /// </summary>
    public class SoundManager
    {
        private readonly AudioEngine _audioEngine;
        // Held so that the wave bank stays loaded while its cues play.
        private readonly WaveBank _waveBank;
        private readonly SoundBank _soundBank;

        public SoundManager(string settingsFile, string waveBankFile, string soundBankFile)
        {
            _audioEngine = new AudioEngine(settingsFile);
            _waveBank = new WaveBank(_audioEngine, waveBankFile);
            _soundBank = new SoundBank(_audioEngine, soundBankFile);
        }

        public Cue GetCue(string name)
        {
            return _soundBank.GetCue(name);
        }

        public void Update()
        {
            _audioEngine.Update();
        }
    }
}
