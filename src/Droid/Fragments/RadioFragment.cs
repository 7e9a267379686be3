/*
 * Radio listening page built on the shared AudioPlayerHelper instance. A broadcast receiver
 * created in OnCreate passes incoming metadata to the helper, and it is registered only between
 * OnResume and OnPause. While the view exists, UpdateUI is subscribed to the helper's
 * MetaDataChanged event and rewrites the artist and song labels and the playlist.
 * OnActivityCreated wires play/pause, a donation link, the playlist adapter over the helper's
 * Playlist, and a radio group that switches between three sources and restyles the chosen button.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Views;
using AndroidX.Core.Content;
using Android.Widget;
using PrilaTra.Droid.Adapters;
using PrilaTra.Droid.Helpers;
using PrilaTra.Repositories;
using Android.Net;

namespace PrilaTra.Droid.Fragments
{
    public class RadioFragment : BaseFragment
    {

        // MARK: Public properties

        public override string PageTitle
        {
            get { return "Luisteren"; }
        }

        private ImageButton ib_play;
        private RadioGroup rg_source;
        private RadioButton rb_source1, rb_source2, rb_source3;
        private ListView listView;
        private AudioPlayerHelper audioPlayerHelper;
        private PlaylistAdapter playlistAdapter;
        private MetaDataReceiver metaDataReceiver;
        // MARK: - Lifecycle

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // The callback uses audioPlayerHelper, which OnCreateView assigns; the receiver is
            // registered only in OnResume, which runs after OnCreateView, so the field is set by
            // the time broadcasts arrive.
            metaDataReceiver = new MetaDataReceiver((metaData) =>
            {
                this.audioPlayerHelper.metaDataChanged(metaData);
            });
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = this.LayoutInflater.Inflate(Resource.Layout.fragment_radio, container, false);
            ib_play = view.FindViewById<ImageButton>(Resource.Id.ib_play);
            rg_source = view.FindViewById<RadioGroup>(Resource.Id.rg_source);
            rb_source1 = view.FindViewById<RadioButton>(Resource.Id.rb_source1);
            rb_source2 = view.FindViewById<RadioButton>(Resource.Id.rb_source2);
            rb_source3 = view.FindViewById<RadioButton>(Resource.Id.rb_source3);
            listView = view.FindViewById<ListView>(Resource.Id.listView);
            // Rows are for display only, and the disabled list ignores taps.
            listView.Enabled = false;
            audioPlayerHelper = AudioPlayerHelper.Instance;
            // Each newly created view sets the player to the first source.
            audioPlayerHelper.SetSource(GenericConstants.SOURCE_1, MainActivity.Instance);
            // This subscribes once per created view and unsubscribes in OnDestroyView.
            audioPlayerHelper.MetaDataChanged += UpdateUI;

            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            if (View == null)
                return;

            // The activity handles playback toggling, not this fragment.
            ib_play.Click += (sender, e) => PlayPauseButtonClicked();

            View.FindViewById<Button>(Resource.Id.btn_donate).Click += (sender, e) =>
            {
                // Opens the donation page in whatever app handles a view intent for the link.
                Android.Net.Uri uri = Android.Net.Uri.Parse("https://www.radio-station.example/donatie/");
                Intent intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };

            // The adapter shares the helper's Playlist list, and UpdateUI later passes it again
            // through SetItems to redraw.
            playlistAdapter = new PlaylistAdapter(MainActivity.Instance, AudioPlayerHelper.Instance.Playlist);
            listView.Adapter = playlistAdapter;

            var sourceButtons = new RadioButton[] {
                           rb_source1,
                           rb_source2,
                           rb_source3
                       };

            rg_source.CheckedChange += (sender, e) =>
            {

                // Every button is first reset to no background and dark gray text, so only the
                // newly checked one ends up highlighted.
                foreach (var view in sourceButtons)
                {
                    view.SetBackgroundResource(0);
                    view.SetTextColor(new Color(ContextCompat.GetColor(MainActivity.Instance, Resource.Color.dark_gray)));
                }

                RadioButton selectedRadioButton = null;
                var audioPlayer = AudioPlayerHelper.Instance;
                
                // Each button's id maps to its source constant, and switching source goes through
                // the shared player instance.
                if (e.CheckedId == rb_source1.Id)
                {
                    audioPlayer.SetSource(GenericConstants.SOURCE_1, MainActivity.Instance);
                    selectedRadioButton = rb_source1;
                }   
                else if (e.CheckedId == rb_source2.Id)
                {
                   audioPlayer.SetSource(GenericConstants.SOURCE_2, MainActivity.Instance);
                    selectedRadioButton = rb_source2;
                }
                else if (e.CheckedId == rb_source3.Id)
                {
                    audioPlayer.SetSource(GenericConstants.SOURCE_3, MainActivity.Instance);
                    selectedRadioButton = rb_source3;
                }  

                // An id that matches none of the three buttons leaves all of them in the reset
                // style.
                if (selectedRadioButton == null)
                    return;

                selectedRadioButton.SetTextColor(new Color(ContextCompat.GetColor(MainActivity.Instance, Resource.Color.white)));
                selectedRadioButton.Selected = false;
                selectedRadioButton.SetBackgroundResource(Resource.Drawable.source_button);
            };
        }

        public override void OnResume()
        {
            base.OnResume();
            // Paired with the unregister in OnPause, so the receiver listens only while the page
            // is in the foreground and is never registered twice.
            MainActivity.Instance.RegisterReceiver(metaDataReceiver, new IntentFilter("nl.lorsaro.prilatra.metadata"));
        }

        public override void OnPause()
        {
            MainActivity.Instance.UnregisterReceiver(metaDataReceiver);
            base.OnPause();
        }

        public override void OnDestroyView()
        {
            // Removes the handler subscribed in OnCreateView, so the labels of a destroyed view
            // are no longer updated.
            audioPlayerHelper.MetaDataChanged -= UpdateUI;
            base.OnDestroyView();
        }

        public override void OnDestroy()
        {
            audioPlayerHelper.MetaDataChanged -= UpdateUI;        
            base.OnDestroy();
        }

        // MARK: - Private functions

        public void SetButtons()
        {
            // Shows the pause icon while the player reports playing, and the play icon otherwise.
            if (audioPlayerHelper.playerIsPlaying)
            {
                ib_play.SetImageResource(Resource.Drawable.player_pause_icon);
            }
            else
            {
                ib_play.SetImageResource(Resource.Drawable.player_play_icon);
            }
        }

        private void UpdateUI(object sender, SongObject song)
        {

            // Label and list updates touch views, so they are posted to the UI thread, and the
            // labels are looked up from View on each call.
            MainActivity.Instance.RunOnUiThread(() => {
                TextView tv_artist = View.FindViewById<TextView>(Resource.Id.tv_artist);
                TextView tv_song = View.FindViewById<TextView>(Resource.Id.tv_song);
                tv_artist.Text = song.Artist;
                tv_song.Text = song.Title;
                playlistAdapter.SetItems(AudioPlayerHelper.Instance.Playlist);
            });
        }   

        private void PlayPauseButtonClicked()
        {
            MainActivity.Instance.ToggleAudioPlayback();
        }

    }
}
