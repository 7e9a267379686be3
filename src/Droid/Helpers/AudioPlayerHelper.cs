/*
 * Wraps playback control for a streaming background service and keeps a newest-first list of songs
 * parsed from stream metadata. Play, Pause and Stop send action intents scoped to the app's own
 * package, and the playing state is read from the service's static player. SetSource changes the
 * service's static source, clears the playlist and resumes playback only if it was playing before.
 * Metadata strings come in through metaDataChanged, which adds a parsed song to the playlist and
 * raises MetaDataChanged.
 */
using Android.Media;
using System;
using System.Collections.Generic;
using PrilaTra.Droid.Services;
using System.Timers;
using Android.Content;
using PrilaTra.Droid;

namespace PrilaTra.Droid.Helpers
{
    public class AudioPlayerHelper
    {
        static AudioPlayerHelper instance;
        /// <summary>
        /// Lazily creates one shared helper on first read; the setter lets callers replace it.
        /// </summary>
        public static AudioPlayerHelper Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new AudioPlayerHelper();
                }
                return instance;
            }
            set
            {
                instance = value;
            }
        }
        public bool playerIsPlaying
        {
            get
            {
                // Checks that the static player exists before asking the service for its state.
                return StreamingBackgroundService.player != null && StreamingBackgroundService.IsPlaying();
            }
        }
        string lastSource = "";
        Timer activationTimer;

        public List<SongObject> Playlist = new List<SongObject>();

        public EventHandler<bool> PlayerToggledToPlaying;
        public EventHandler<SongObject> MetaDataChanged;

        public AudioPlayerHelper()
        {
        }

        public void SetSource(string source, Context context)
        {
            // Repeating the current source does nothing, so the stream and playlist are kept.
            if (lastSource == source)
            {
                return;
            }
            lastSource = source;
            // The state is captured before Stop, because stopping would make it read false.
            bool wasPlaying = playerIsPlaying;
            Stop(context); 
            StreamingBackgroundService.Source = source;
            Playlist = new List<SongObject>();
            if (wasPlaying)
            {
                Play(context);
            }
        }

        void MediaPlayer_TimedMetaDataAvailable(object sender, MediaPlayer.TimedMetaDataAvailableEventArgs e)
        {
        }

        public void Stop(Context context)
        {
            Intent intent = new Intent("com.xamarin.action.STOP");
            // Scoping the intent to this package keeps it from starting services in other apps.
            intent.SetPackage(context.PackageName);
            context.StartService(intent);
        }

        public void Play(Context context)
        {
            Intent intent = new Intent("com.xamarin.action.PLAY");
            intent.SetPackage(context.PackageName);
            context.StartService(intent);
        }

        public void metaDataChanged(string metadata)
        {
            // Strips the stream title wrapper, then splits on dashes, e.g. "StreamTitle='A - B';"
            // gives "A - B", then ["A ", " B"].
            metadata = metadata.Replace("StreamTitle='", "").Replace("';", "");
            var split = metadata.Split("-", StringSplitOptions.None);

            SongObject song;
            if (split.Length == 2)
            {
                song = new SongObject(split[1].Trim(), split[0].Trim(), DateTime.Now);
                // Skips the insert when the newest entry has the same Title, so repeated metadata
                // adds no duplicates, but the event below still fires.
                if (Playlist.Count == 0 || Playlist[0].Title != song.Title)
                {
                    Playlist.Insert(0, song);
                }
            } else
            {
                // Text with no dash or more than one dash is stored whole, unless it is the
                // "<null>" marker, which returns without raising the event.
                if (metadata == "<null>")
                {
                    return;
                }
                song = new SongObject(metadata, "", DateTime.Now);
                if (Playlist.Count == 0 || Playlist[0].Title != song.Title)
                {
                    Playlist.Insert(0, song);
                }
            }

            MetaDataChanged?.Invoke(this, song);
        }

        public void Pause(Context context)
        {
            Intent intent = new Intent("com.xamarin.action.PAUSE");
            intent.SetPackage(context.PackageName);
            context.StartService(intent);
        }

        public void TogglePlayback(Context context)
        {
            if (playerIsPlaying)
            {
                Pause(context);
            }
            else
            {
                Play(context);
            }
        }
    }
}
