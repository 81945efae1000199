/*
 * Initialize must run before Play or PlayJump, since both go through soundBank, which stays null
 * until then; the engine is created first because the wave bank and sound bank are both built
 * against it.
 */
using Microsoft.Xna.Framework.Audio;

namespace Bibz
{
    /// <summary>
    /// The game's XACT sound: one engine, wave bank and sound bank, loaded from Content\Audio.
    /// </summary>
    public static class Audio
    {
        public static AudioEngine audioEngine;
        static WaveBank waveBank;
        public static SoundBank soundBank;
        public static int musicSegmentNum;

        /// <summary>
        /// Cue name that PlayJump passes to the sound bank.
        /// </summary>
        private const string sndJump = "Jump";

        public static void Initialize()
        {
            audioEngine = new AudioEngine("Content\\Audio\\Bibz.xgs");
            waveBank = new WaveBank(audioEngine, "Content\\Audio\\Bibz.xwb");
            soundBank = new SoundBank(audioEngine, "Content\\Audio\\Bibz.xsb");
        }

        public static void Play(string cueName)
        {
            soundBank.PlayCue(cueName);
        }

        public static void PlayJump()
        {
            Play(sndJump);
        }
    }
}
