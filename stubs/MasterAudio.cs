// Stand-in for MasterAudio (DarkTonic.MasterAudio). Sound output is a device: this keeps the names
// of the sounds played (none while the sound effects are muted) and whether the playlist is
// muted, for the screen and the tests to read.
using System.Collections.Generic;

namespace DarkTonic.MasterAudio
{
    public static class MasterAudio
    {
        public static readonly List<string> played = new List<string>();
        public static bool soundsMuted;
        public static bool playlistMuted;

        public static void PlaySound( string soundName )
        {
            if( !soundsMuted ) {
                played.Add(soundName);
            }
        }

        public static void MutePlaylist() { playlistMuted = true; }

        public static void UnmutePlaylist() { playlistMuted = false; }
    }
}
