/*
 * Persistent singleton that wraps MasterAudio. The first instance to wake survives scene loads,
 * and any later copy is destroyed. The effect methods each play one named sound group, cutting off
 * any instance of that group that is still playing. The music methods switch the single playlist
 * controller between the gameplay and non-gameplay clips. The toggles mute the mixer or the
 * playlists.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

public class SoundController : MonoBehaviour
{

    private const string gamePlayMusic = "music";
	private const string otherWhenGamePlayMusic = "UIGame";
    private static SoundController instance;
    public static SoundController Instance
    {
        get
        {
            // Nothing is created here. If no instance has woken yet, an error is logged and null
            // is returned.
            if (instance == null)
            {
                CLog.Err("attach this script to a game object.");
            }
            return instance;
        }
    }

    /// <summary>
    /// The group names are serialized, so the inspector can change them; the defaults here apply
    /// otherwise.
    /// </summary>
    [SoundGroup]
    [SerializeField]
    private string button = "Button";
    [SoundGroup]
    [SerializeField]
    private string firework = "Firework";
    [SoundGroup]
    [SerializeField]
    private string combine = "Combine";
    [SoundGroup]
    [SerializeField]
    private string congratulation = "Congratulation";
    [SoundGroup]
    [SerializeField]
    private string gameover = "Gameover";

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // A duplicate is removed at once, and the return skips DontDestroyOnLoad for it.
            DestroyImmediate(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
    }

    public void ClickBtn()
    {
        PlaySound(button);
    }

    public void Firework()
    {
        PlaySound(firework);
    }

    public void Gameover()
    {
        PlaySound(gameover);
    }

    public void Combine()
    {
        PlaySound(combine);
    }

    public void Congratulation()
    {
        PlaySound(congratulation);
    }

    public void TurnOnMusicGamePlay()
    {
        PlaylistController playlistController = MasterAudio.OnlyPlaylistController;
        // The switch happens only while a clip is playing and its name differs. A repeated call
        // keeps the current track running, and a stopped playlist stays stopped.
        if (playlistController.CurrentPlaylistClip != null)
        {
            if (playlistController.CurrentPlaylistClip.name != gamePlayMusic)
            {
                MasterAudio.StopPlaylist();
                // After stopping, the playlists fade to volume 0.6 over 0.5 seconds and the
                // gameplay clip starts.
                MasterAudio.FadeAllPlaylistsToVolume(0.6f, 0.5f);
                MasterAudio.TriggerPlaylistClip(gamePlayMusic);
            }
        }
    }
	public void TurnOnMusicWhenDontPlay()
	{
		PlaylistController playlistController = MasterAudio.OnlyPlaylistController;
		if (playlistController.CurrentPlaylistClip != null)
		{
			if (playlistController.CurrentPlaylistClip.name != otherWhenGamePlayMusic)
			{
				MasterAudio.StopPlaylist();
				MasterAudio.FadeAllPlaylistsToVolume(0.6f, 0.5f);
				MasterAudio.TriggerPlaylistClip(otherWhenGamePlayMusic);
			}
		}
	}
    public void TurnOnSound(bool _value)
    {
        // Passing true unmutes the mixer; TurnOnMusic does the same for the playlists.
        MasterAudio.MixerMuted =!_value;
    }

    public void TurnOnMusic(bool _value)
    {
        MasterAudio.PlaylistsMuted = !_value;
    }

    private void PlaySound(string nameSound)
    {
        // Stopping the group first keeps rapid repeats, such as several combines, from stacking up
        // copies of the sound.
        MasterAudio.StopAllOfSound(nameSound);
        MasterAudio.PlaySoundAndForget(nameSound);
    }
}
