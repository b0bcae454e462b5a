// Plain stand-in for the game's sound service: there is no sound device here.
using System.Collections.Generic;

namespace ni.sound
{
    /// <summary>
    /// Plain stand-in for the game's sound service: there is no sound device here, so it records
    /// what plays.
    /// </summary>
    public class SoundManager
    {
        public readonly List<string> played = new List<string>();

        /// <summary>
        /// Plays a sound by name on a channel, looped or once.
        /// </summary>
        public void play(string sound, bool loop, int channel)
        {
            played.Add(sound);
        }
    }
}
