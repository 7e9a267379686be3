/*
 * Intents with ActionPlay, ActionPause or ActionStop drive one static MediaPlayer that streams the
 * static Source, which callers set before sending ActionPlay. Play either resumes a paused player
 * or resets it and prepares the source asynchronously, and playback starts from the Prepared
 * handler. Each Play also starts a title-reading loop on a pool thread, with its own
 * CancellationTokenSource. Pause, Stop and OnDestroy cancel that loop. The loop broadcasts
 * ActionMetaData intents whose extra MetaDataReceiver reads.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Media;
using Android.OS;
using Java.Net;
using PrilaTra.Droid.Helpers;

namespace PrilaTra.Droid.Services
{
    /// <summary>
    /// Plays the chosen stream. While playing it reads the stream's title every few seconds and
    /// broadcasts it, so the radio page can show the current song and the playlist.
    /// </summary>
    [Service]
    [IntentFilter(new[] { StreamingBackgroundService.ActionPlay, StreamingBackgroundService.ActionPause, StreamingBackgroundService.ActionStop })]
    public class StreamingBackgroundService : Service
    {
        public const string ActionPlay = "com.xamarin.action.PLAY";
        public const string ActionPause = "com.xamarin.action.PAUSE";
        public const string ActionStop = "com.xamarin.action.STOP";
        public const string ActionMetaData = "nl.lorsaro.prilatra.metadata";

        // Milliseconds: 5000 means one title read about every five seconds.
        private static readonly int MetaDataInterval = 5000;

        // Static, so IsPlaying can be asked without binding to the service.
        public static MediaPlayer player;
        public static string Source;

        private bool paused;
        private CancellationTokenSource metaDataReading;

        public static bool IsPlaying()
        {
            return player != null && player.IsPlaying;
        }

        public override IBinder OnBind(Intent intent)
        {
            // Started only through intents; binding is not offered.
            return null;
        }

        public override StartCommandResult OnStartCommand(Intent intent, StartCommandFlags flags, int startId)
        {
            // Any other action is ignored, but the service still returns Sticky.
            switch (intent.Action)
            {
                case ActionPlay:
                    Play();
                    break;
                case ActionPause:
                    Pause();
                    break;
                case ActionStop:
                    Stop();
                    break;
            }
            // Sticky asks the system to restart the service if it kills it while started.
            return StartCommandResult.Sticky;
        }

        public override void OnDestroy()
        {
            // Stop comes first so the title loop is cancelled before the player is released.
            Stop();
            player?.Release();
            player = null;
            base.OnDestroy();
        }

        private void Play()
        {
            // paused is true only after Pause paused a playing player, so resuming keeps the
            // position without preparing again.
            if (paused && player != null)
            {
                paused = false;
                player.Start();
                StartReadingMetaData();
                return;
            }

            if (player == null)
            {
                player = new MediaPlayer();
                // Attached once, when the player is created, so it starts playback after every
                // later PrepareAsync on this player.
                player.Prepared += (sender, args) => player.Start();
            }

            // Reset returns the player to idle, which SetDataSource requires, whether it was
            // playing, stopped or never prepared.
            player.Reset();
            player.SetDataSource(Source);
            // Returns at once; sound begins only when Prepared fires, while the title loop below
            // already runs.
            player.PrepareAsync();
            StartReadingMetaData();
        }

        private void Pause()
        {
            if (IsPlaying())
            {
                player.Pause();
                // Pausing a player that is not playing yet, for example one still preparing,
                // leaves paused false, so the next Play prepares from scratch.
                paused = true;
            }
            StopReadingMetaData();
        }

        private void Stop()
        {
            paused = false;
            // A stopped player cannot simply start again; Play handles this because paused is now
            // false, so it resets and prepares.
            player?.Stop();
            StopReadingMetaData();
        }

        private void StartReadingMetaData()
        {
            // Cancels any earlier loop so that only one loop broadcasts titles.
            StopReadingMetaData();
            // The loop keeps its own token and its own copy of Source. A later Play with a new
            // Source therefore starts a new loop rather than changing this one.
            var reading = metaDataReading = new CancellationTokenSource();
            var source = Source;
            Task.Run(async () =>
            {
                while (!reading.IsCancellationRequested)
                {
                    try
                    {
                        // A new IcyStreamMeta is built for each pass from the source captured when
                        // the loop began.
                        Dictionary<string, string> metadata = new IcyStreamMeta(new URL(source)).getMetadata();
                        // A stream without a title is passed on as "<null>", which the radio page
                        // ignores.
                        var title = metadata != null && metadata.ContainsKey("StreamTitle") ? metadata["StreamTitle"] : "<null>";
                        // Checked again after the blocking read, so a loop cancelled meanwhile
                        // does not broadcast an old title.
                        if (!reading.IsCancellationRequested)
                        {
                            var intent = new Intent(ActionMetaData);
                            intent.PutExtra(MetaDataReceiver.ExtraMetaData, title);
                            SendBroadcast(intent);
                        }
                    }
                    catch (Exception e)
                    {
                        // Errors are only logged; the loop keeps going after the delay.
                        Console.WriteLine(e.Message);
                    }
                    // The delay is not given the token, so a cancelled loop ends only at its next
                    // check, up to five seconds later.
                    await Task.Delay(MetaDataInterval);
                }
            });
        }

        private void StopReadingMetaData()
        {
            metaDataReading?.Cancel();
            // Cleared after cancelling, so a second Stop or Pause finds nothing to cancel.
            metaDataReading = null;
        }
    }
}
