// Stand-in for Master Audio (DarkTonic.MasterAudio). Audio output is a device and is not rebuilt:
// the playlist and mute state are kept and what would play is logged; nothing plays while muted.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class SoundGroupAttribute : PropertyAttribute { }

    public class PlaylistController : MonoBehaviour
    {
        public List<string> clipNames = new List<string>();
        public AudioClip CurrentPlaylistClip { get; internal set; }
        internal float volume = 1f;

        void Awake() { MasterAudio.OnlyPlaylistController = this; }

        // The playlist starts with its first clip, as a playlist set to start on awake does.
        void Start()
        {
            if (clipNames.Count > 0 && CurrentPlaylistClip == null) MasterAudio.TriggerPlaylistClip(clipNames[0]);
        }
    }

    public static class MasterAudio
    {
        static bool mixerMuted, playlistsMuted;
        public static PlaylistController OnlyPlaylistController { get; internal set; }

        public static bool MixerMuted
        {
            get { return mixerMuted; }
            set { mixerMuted = value; Debug.Log("[sound] mixer " + (value ? "muted" : "unmuted")); }
        }

        public static bool PlaylistsMuted
        {
            get { return playlistsMuted; }
            set { playlistsMuted = value; Debug.Log("[music] playlists " + (value ? "muted" : "unmuted")); }
        }

        public static void StopPlaylist() { Debug.Log("[music] stop"); }
        public static void FadeAllPlaylistsToVolume(float targetVolume, float fadeTime) { OnlyPlaylistController.volume = targetVolume; }

        public static void TriggerPlaylistClip(string clipName)
        {
            OnlyPlaylistController.CurrentPlaylistClip = AudioClip.Named(clipName);
            Debug.Log("[music] " + clipName + (playlistsMuted ? " (muted)" : ""));
        }

        public static void StopAllOfSound(string sType) { }

        public static void PlaySoundAndForget(string sType)
        {
            if (!mixerMuted) Debug.Log("[sound] " + sType);
        }
    }
}
