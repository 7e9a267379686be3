/*
 * Hosts a navigation drawer and one fragment container, and turns drawer menu taps, toolbar
 * buttons and beacon notification intents into fragment loads. LoadFragment replaces what the
 * container shows, while LoadFragmentAndAddToBackStack adds a fragment on top and records it in
 * the FragmentManager back stack. Both append to fragmentStack and hook the fragment's
 * LoadFragment event into the stacking path, and OnBackPressed pops fragmentStack to restore the
 * toolbar. Startup branches on whether UserRepository holds a user: with none it shows login,
 * otherwise it sets the API token, fills the drawer header and starts beacon setup. Beacon setup
 * runs through a Bluetooth check, a location permission request and the permission callback before
 * the application object creates beacon data.
 */
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using AndroidX.Core.View;
using AndroidX.Fragment.App;
using AndroidX.DrawerLayout.Widget;
using AltBeaconOrg.BoundBeacon;
using PrilaTra.Droid.Adapters;
using PrilaTra.Droid.Fragments;
using PrilaTra.Droid.Helpers;
using PrilaTra.Droid.Listeners;
using PrilaTra.Droid.Services;
using PrilaTra.Models;
using PrilaTra.Repositories;
using PrilaTra.Store.Models;
using System;
using System.Collections.Generic;
using FFImageLoading;
using FFImageLoading.Transformations;
using Newtonsoft.Json.Linq;
using System.Threading.Tasks;
using AlertDialog = AndroidX.AppCompat.App.AlertDialog;
using FragmentManager = AndroidX.Fragment.App.FragmentManager;
using FragmentTransaction = AndroidX.Fragment.App.FragmentTransaction;

namespace PrilaTra.Droid
{

    /// <summary>
    /// Launcher activity, locked to portrait, starting on the splash theme that OnCreate swaps out;
    /// orientation and screen size changes are declared as handled here, so those changes do not
    /// recreate the activity.
    /// </summary>
    [Activity(Label = "PrilaTra", Icon = "@mipmap/ic_launcher", Theme = "@style/SplashTheme", 
        WindowSoftInputMode = SoftInput.AdjustResize, ScreenOrientation = ScreenOrientation.Portrait, MainLauncher = true,
        ConfigurationChanges = (global::Android.Content.PM.ConfigChanges.Orientation | Android.Content.PM.ConfigChanges.ScreenSize))]
    public class MainActivity : BaseActivity
    {
        /// <summary>
        /// Log tag used by OnBackPressed.
        /// </summary>
        private static string TAG = "DrawerActivity";

        /// <summary>
        /// Set in OnCreate to the most recently created activity and stays null before that;
        /// ToggleAudioPlayback and the permission callback call through it, and other code can
        /// reach the activity through it.
        /// </summary>
        public static MainActivity Instance;

        //UI
        private DrawerLayout drawer;
        private ListView lv_menu;
        private MenuAdapter menuAdapter;
        private LinearLayout ll_drawer;

        private ImageButton menuButton;
        private ImageButton backButton;
        private LinearLayout inc_toolbar;
        private TextView PageTitle;

        //List containing loaded fragments
        private List<BaseFragment> fragmentStack = new List<BaseFragment>();

        /// <summary>
        /// SetTheme runs before base.OnCreate and SetContentView so the drawer layout is inflated
        /// with the app theme rather than the splash theme.
        /// </summary>
        protected override void OnCreate(Bundle savedInstanceState)
        {
            //Replace splash theme with app theme
            SetTheme(Resource.Style.AppTheme);

            //Initiate activity
            base.OnCreate(savedInstanceState);

            //Set corresponding layout view
            SetContentView(Resource.Layout.drawer_layout);

            // Assigned before UserRepository gets its context, so the repository uses this
            // activity from here on.
            Instance = this;
            UserRepository.Instance.Context = Instance; 

            //Instantiate UI
            mainContainer = FindViewById<RelativeLayout>(Resource.Id.mainContainer);
            mainFragment = FindViewById<FrameLayout>(Resource.Id.mainFragment);

            drawer = FindViewById<DrawerLayout>(Resource.Id.drawer_layout);
            lv_menu = FindViewById<ListView>(Resource.Id.lv_menu);
            inc_toolbar = FindViewById<LinearLayout>(Resource.Id.inc_toolbar);
            menuButton = FindViewById<ImageButton>(Resource.Id.menuButton);
            backButton = FindViewById<ImageButton>(Resource.Id.backButton);
            PageTitle = FindViewById<TextView>(Resource.Id.PageTitle);
            ll_drawer = FindViewById<LinearLayout>(Resource.Id.ll_drawer);
            // Tapping the mini player area in the toolbar toggles playback.
            inc_toolbar.FindViewById<RelativeLayout>(Resource.Id.playingMusicCont).Click += (sender, e) => ToggleAudioPlayback();

            //Setup adapter for list view
            menuAdapter = new MenuAdapter(this, new List<string>
            {
                "Luisteren",
                "Nieuws",
                "Top 25",
                "Tip 5",
                "Berichten",
                "Mijn profiel"
            });
            lv_menu.Adapter = menuAdapter;
            lv_menu.ChoiceMode = ChoiceMode.None;

            //Setup listviewclickhandler
            lv_menu.ItemClick += (sender, e) =>
            {
                // Positions follow the order of the strings given to menuAdapter, so reordering
                // that list means reordering these cases; for example position 2 is the third
                // entry, "Top 25", which opens a web view. Positions outside 0 to 5 do nothing.
                switch (e.Position)
                {
                    case 0:
                        LoadFragment(new RadioFragment());
                        break;
                    case 1:
                        LoadFragment(new NieuwsFragment());
                        break;
                    case 2:
                        LoadFragment(WebViewFragment.create("https://www.radio.example/top-25/", "TOP 25"));
                        break;
                    case 3:
                        LoadFragment(WebViewFragment.create("https://www.radio.example/tip5/", "TIP 5"));
                        break;
                    case 4:
                        LoadFragment(new MessagesFragment());
                        break;
                    case 5:
                        LoadFragment(new ProfileFragment());
                        break;
                    default:
                        break;
                }
            };

            var closeDrawerButton = FindViewById<ImageButton>(Resource.Id.closeButton);
            closeDrawerButton.Click += (b, e) => ToggleDrawer();

            var logOut = FindViewById<ImageButton>(Resource.Id.logoutButton);
            logOut.Click += (b, e) => ShowDialogAndLogOut();


            //Open drawer when menu button is pressed
            menuButton.Click += (b, e) => ToggleDrawer();

            //Load previous fragment when back button is pressed
            backButton.Click += (b, e) => OnBackPressed();

            //Remove toolbar title
            SupportActionBar?.SetDisplayShowTitleEnabled(false);

            //Default menu icon to hamburger
            ShowMenuButton();

            // No stored user means the login screen; the menu header and beacon setup are skipped.
            if (UserRepository.Instance.getUser() == null)
            {
                LoadFragment(new LoginFragment());
            }
            else
            {
                // The token is set before SetupMenuUi, whose GetUser call goes through
                // APIRepository.
                APIRepository.Instance.Token = UserRepository.Instance.getUser().token;
                SetupMenuUi();
                LoadFragment(new RadioFragment());
                // Beacon setup starts only for a logged-in user.
                DoBeaconsBeacon();
            }

            // Runs after the default fragment is loaded, so a beacon fragment from a notification
            // replaces it. A missing extra reads as 0, and an id that matches no beacon in
            // GenericConstants.Beacons leaves the default fragment on screen.
            if (Intent.HasExtra(Services.NotificationService.INTENT_BEACON_ID))
            {
                int beaconId = Intent.GetIntExtra(Services.NotificationService.INTENT_BEACON_ID, 0);
                var beacon = GenericConstants.Beacons.Find(b => b.ID == beaconId);
                if (beacon == null) return;
                LoadFragment(new BeaconFragment(beacon));
            }
        }
        /// <summary>
        /// Runs on the UI thread and does nothing if GetPermission reports the foreground service
        /// permission as not granted. The icon set shows the next action: while playing it switches
        /// to the play icon and pauses, otherwise it shows the pause icon and plays.
        /// </summary>
        public void ToggleAudioPlayback()
        {
            RunOnUiThread(() =>
            {
                if (!GetPermission(Manifest.Permission.ForegroundService))
                    return;

                var toolbarPlayPauseButton = inc_toolbar.FindViewById<ImageView>(Resource.Id.playPauseButton);
                if (AudioPlayerHelper.Instance.playerIsPlaying)
                {
                    toolbarPlayPauseButton.SetImageResource(Resource.Drawable.ic_pause_play_button);
                    AudioPlayerHelper.Instance.Pause(Instance);
                }
                else
                {
                    toolbarPlayPauseButton.SetImageResource(Resource.Drawable.ic_pause_icon);
                    AudioPlayerHelper.Instance.Play(Instance);
                }

                // Every RadioFragment in fragmentStack refreshes its buttons, including ones
                // already replaced, because LoadFragment never trims the list.
                foreach (var baseFragment in fragmentStack)
                {
                    if (baseFragment is RadioFragment)
                    {
                        (baseFragment as RadioFragment).SetButtons();
                    }
                }

            });
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
        }

        private void ShareAppScape()
        {
            Intent sendIntent = new Intent();
            sendIntent.SetAction(Intent.ActionSend);
            sendIntent.PutExtra(Intent.ExtraText, "This is my text to send.");
            sendIntent.SetType("text/plain");
            StartActivity(Intent.CreateChooser(sendIntent, "Deel de app"));
        }

        private void UpdateProfile()
        {
            RunOnUiThread(() =>
            {
                foreach (var baseFragment in fragmentStack)
                {
                }
            });
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        /// <summary>
        /// Stopping audio here means playback ends whenever the activity is destroyed, including
        /// the restart done on logout.
        /// </summary>
        protected override void OnDestroy()
        {
            base.OnDestroy();
            AudioPlayerHelper.Instance.Stop(this);
        }

        protected override void OnResume()
        {
            base.OnResume();
        }

        /// <summary>
        /// Can be called from any thread; the title is also made visible, since it may start
        /// hidden.
        /// </summary>
        public void SetPageTitle(string _text)
        {
            RunOnUiThread(() =>
            {
                PageTitle.Visibility = ViewStates.Visible;
                PageTitle.Text = _text;
            });
        }

        /// <summary>
        /// Logging out deletes the stored user and starts a fresh MainActivity while finishing this
        /// one, so the new OnCreate finds no user and shows LoginFragment. With a user the step
        /// waits for confirmation in a dialog; without one it runs straight away.
        /// </summary>
        public void ShowDialogAndLogOut()
        {
            if (UserRepository.Instance.getUser() !=null)
            {
                AlertHelperClass.ShowAlert(this, "Uitloggen", "Weet je zeker dat je wilt uitloggen?", "Uitloggen", (object sender, DialogClickEventArgs e) =>
                {
                    UserRepository.Instance.deleteUser();
                    Intent intent = new Intent(this, typeof(MainActivity));
                    StartActivity(intent);
                    Finish();
                }, "Annuleren");
            } else
            {
                UserRepository.Instance.deleteUser();
                Intent intent = new Intent(this, typeof(MainActivity));
                StartActivity(intent);
                Finish();
            }
        }

        /// <summary>
        /// Refreshes the menu list, then fetches the current user from the API on a thread pool
        /// task. The "user" token of the JSON result becomes a User object, and the header image
        /// and name are set back on the UI thread. Any exception, such as a failed request or a
        /// missing "user" key, is only written to the console, and the header stays as it was.
        /// </summary>
        public void SetupMenuUi()
        {
            ImageView profileImage = null;
            TextView title = null;
            User user = null;

            var suta = FindViewById<LinearLayout>(Resource.Id.suta);
            profileImage = suta.FindViewById<ImageView>(Resource.Id.profileImage);
            title = suta.FindViewById<TextView>(Resource.Id.username);

            ((BaseAdapter) lv_menu.Adapter).NotifyDataSetChanged();
            // RequestLayout and Invalidate force the list to measure and draw again after the
            // adapter change.
            lv_menu.RequestLayout();
            lv_menu.Invalidate();

            user = UserRepository.Instance.getUser();

            if (user != null)
            {
                Task.Run(async () =>
                {
                    try
                    {
                        var result = await APIRepository.Instance.GetUser(user.ID);
                        user = result["user"].ToObject<User>();

                        RunOnUiThread(() =>
                        {
                            // The profile picture is cropped to a circle and kept in the memory
                            // cache only.
                            ImageService.Instance.LoadUrl(user.profile_picture)
                                .WithCache(FFImageLoading.Cache.CacheType.Memory)
                                .Transform(new CircleTransformation())
                                .Into(profileImage);

                            // First name "Anna" and last name "B" give "Anna B"; an empty or null
                            // first name falls back to display_name.
                            if (!String.IsNullOrEmpty(user.first_name))
                            {
                                title.Text = user.first_name + " " + user.last_name;
                            }
                            else
                            {
                                title.Text = user.display_name;
                            }
                        });
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                    }
                });
            }
        }

        //Loads new fragment in activity container and replace old fragment
        public void LoadFragment(BaseFragment fragment)
        {
            // Any progress dialog from the previous screen is dismissed first.
            HideProgressDialog();

            FragmentManager fragmentManager = SupportFragmentManager;
            FragmentTransaction fragmentTransaction = fragmentManager.BeginTransaction();

            // Replace without AddToBackStack, so the back button cannot return to the replaced
            // fragment; with an empty back stack OnBackPressed finishes the activity.
            fragmentTransaction.Replace(Resource.Id.mainFragment, fragment);
            fragmentTransaction.Commit();

            // The toolbar follows the new fragment right after the commit, before the fragment has
            // drawn.
            setupMenuBasedOnFragment(fragment);
            fragmentStack.Add(fragment);

            // The fragment can ask for another fragment to be stacked on top of it by raising its
            // LoadFragment event.
            fragment.LoadFragment += (sender, e) => LoadFragmentAndAddToBackStack(e);
            drawer.CloseDrawers();
        }


        //After loading a fragment, layout and menu state are based on the current fragment.
        private void setupMenuBasedOnFragment(BaseFragment fragment)
        {
            // Title, toolbar visibility, menu or back button and mini player colour are all taken
            // from the fragment's own properties.
            SetPageTitle(fragment.PageTitle);
            if (fragment.HasToolbar)
            {
                inc_toolbar.Visibility = ViewStates.Visible;
            }
            else
            {
                inc_toolbar.Visibility = ViewStates.Gone;
            }

            // Fragments without a menu button always get the back button instead.
            if (fragment.HasMenuButton)
            {
                ShowMenuButton();
            }
            else
            {
                ShowBackButton();
            }

            //Set mini player color
            inc_toolbar.FindViewById<RelativeLayout>(Resource.Id.playingMusicCont).SetBackgroundColor(Color.Rgb(fragment.ToolbarColor.R, fragment.ToolbarColor.G, fragment.ToolbarColor.B));

        }

        /// <summary>
        /// Hamburger mode: the up arrow is turned off and the back button is removed from the
        /// layout.
        /// </summary>
        public void ShowMenuButton()
        {
            SupportActionBar?.SetDisplayHomeAsUpEnabled(false);

            backButton.Visibility = ViewStates.Gone;
            menuButton.Visibility = ViewStates.Visible;
        }

        public void ShowBackButton()
        {
            SupportActionBar?.SetDisplayHomeAsUpEnabled(true);

            backButton.Visibility = ViewStates.Visible;
            // Invisible rather than Gone, so the hidden menu button keeps its space in the
            // toolbar.
            menuButton.Visibility = ViewStates.Invisible;
        }

        //Used for loading a new fragment to be displayed on top of the current fragment
        public void LoadFragmentAndAddToBackStack(BaseFragment fragment)
        {
            // The drawer and keyboard are closed so the new screen is not covered.
            drawer.CloseDrawers();
            HideKeyboard();
            FragmentManager fragmentManager = SupportFragmentManager;
            FragmentTransaction fragmentTransaction = fragmentManager.BeginTransaction();

            // Add keeps the current fragment underneath instead of replacing it; the fragment's
            // Java class name is both the tag and the back stack entry name.
            fragmentTransaction.Add(Resource.Id.mainFragment, fragment, fragment.Class.ToString());
            // Recording the transaction lets base.OnBackPressed pop this fragment and show the one
            // below.
            fragmentTransaction.AddToBackStack(fragment.Class.ToString());
            fragmentTransaction.Commit();

            // Stacked fragments get the same hook, so a chain of pushed screens can keep growing.
            fragment.LoadFragment += (sender, e) => LoadFragmentAndAddToBackStack(e);

            setupMenuBasedOnFragment(fragment);
            fragmentStack.Add(fragment);
        }

        //Opens/closes the menu
        private void ToggleDrawer()
        {
            if (drawer.IsDrawerOpen(GravityCompat.Start))
            {
                drawer.CloseDrawer(GravityCompat.Start);
            }
            else
            {
                drawer.OpenDrawer(GravityCompat.Start);
                // The keyboard is hidden only when opening, so it does not cover the drawer.
                HideKeyboard();
            }
        }

        public override bool OnOptionsItemSelected(IMenuItem item)
        {
            switch (item.ItemId)
            {
                // The toolbar up arrow shown by ShowBackButton arrives as Home and acts like the
                // back key.
                case Android.Resource.Id.Home:
                    OnBackPressed();
                    break;
            }
            // The base result is still returned after handling Home.
            return base.OnOptionsItemSelected(item);
        }

        public override void OnBackPressed()
        {
            Android.Util.Log.Info(TAG, "OnBackPressed()");
            //When there is no fragment to go back to, exit the app.
            if (SupportFragmentManager.BackStackEntryCount == 0)
            {
                Finish();
            }
            else
            {
                // The base call pops the top back stack transaction. If fragmentStack holds more
                // than one entry, its last one is dropped and the toolbar follows the new last
                // entry; for example [Radio, Detail] with one back stack entry pops Detail, leaves
                // [Radio] and applies Radio's title and buttons.
                base.OnBackPressed();

                if(fragmentStack.Count > 1)
                {
                    fragmentStack.RemoveAt(fragmentStack.Count - 1);
                    setupMenuBasedOnFragment(fragmentStack[fragmentStack.Count - 1]);
                }

            }
        }


        /// <summary>
        /// Returns true only when the beacon library reports Bluetooth as available. Bluetooth
        /// being off and Bluetooth LE being unsupported each show a dialog with only an OK button,
        /// which just closes it, and return false.
        /// </summary>
        public bool VerifyBluetooth() {
            try {
                if (!BeaconManager.GetInstanceForApplication(this).CheckAvailability()) {
                    AlertDialog.Builder builder = new AlertDialog.Builder(this);
                    builder.SetTitle("Bluetooth not enabled");
                    builder.SetMessage("Please enable bluetooth in settings and restart this application.");
                    builder.SetPositiveButton(Android.Resource.String.Ok, handler: null);
                    builder.Show();

                    return false;
                }

                return true;
            }
            catch (BleNotAvailableException e) {
                Android.Util.Log.Debug("BleNotAvailableException", e.Message);
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetTitle("Bluetooth LE not available");
                builder.SetMessage("Sorry, this device does not support Bluetooth LE.");
                builder.SetPositiveButton(Android.Resource.String.Ok, handler: null);
                builder.Show();

                return false;
            }
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // 234 is the request code passed in RequestLocationPermissions; results for any other
            // code are left to the base class.
            if (requestCode == 234 && grantResults.Length > 0)
            {
                // Only the first result is checked, which is coarse location, the first permission
                // in the request.
                var hasPermission = grantResults[0];
                if (hasPermission == Permission.Granted) {
                    Android.Util.Log.Info("BaseActivity", "Permissions GRATNED");
                    // Continues the beacon setup that CheckPermissions broke off by asking for
                    // permission.
                    if(Instance != null) Instance.ShowDialogIfNeededAndInitBeaconData();
                }
            }
        }

        /// <summary>
        /// Both location permissions must be granted. If either is missing, both are requested and
        /// false is returned, so beacon setup goes on later in OnRequestPermissionsResult.
        /// </summary>
        public bool CheckPermissions() {
            // BLE on Android 6.0+ requires location permission.
            // See http://developer.android.com/guide/topics/connectivity/bluetooth-le.html#permissions
            if (ContextCompat.CheckSelfPermission(this, "android.permission.ACCESS_COARSE_LOCATION") != Permission.Granted 
                || ContextCompat.CheckSelfPermission(this, "android.permission.ACCESS_FINE_LOCATION") != Permission.Granted
                ) {

                RequestLocationPermissions();

                return false;
            }

            return true;
        }
        /// <summary>
        /// When Android says a rationale should be shown, a dialog explains the location use first
        /// and the request is made only after "Ok"; "Nee" closes it without asking, so beacon setup
        /// does not run until the next attempt. The request code 234 must match the one
        /// OnRequestPermissionsResult checks.
        /// </summary>
        private void RequestLocationPermissions()
        {
            Android.Util.Log.Info("BaseActivity", "Location permission has NOT been granted. Requesting permission.");
            if (ActivityCompat.ShouldShowRequestPermissionRationale(this, "android.permission.ACCESS_COARSE_LOCATION"))
            {
                AlertHelperClass.ShowAlert(this, "IBeacons", "Locatie service wordt gebruikt voor het detecteren van iBeacons om de verborgen foto's te kunnen vinden.", "Ok", (object sender, DialogClickEventArgs e) =>
                {
                    ActivityCompat.RequestPermissions(this, new String[] { Manifest.Permission.AccessCoarseLocation, Manifest.Permission.AccessFineLocation }, 234); 
                }, "Nee");
            }
            else
            {
                ActivityCompat.RequestPermissions(this, new String[] { Manifest.Permission.AccessCoarseLocation, Manifest.Permission.AccessFineLocation }, 234);
            }
        }

        public void DoBeaconsBeacon() {
            // The && short-circuits, so permissions are only checked or requested once Bluetooth
            // is available.
            if (VerifyBluetooth() && CheckPermissions()) {
                ShowDialogIfNeededAndInitBeaconData();
            }
        }

        /// <summary>
        /// Hands beacon creation to the application object, which must be a MainApplication for
        /// this cast to work.
        /// </summary>
        public void ShowDialogIfNeededAndInitBeaconData() {
            (Application as MainApplication).CreateBeaconStuff();
        }
    }
}
