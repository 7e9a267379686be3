/*
 * Drives the app on a Phone from a fresh Harness with text commands such as tap, type, row, check,
 * pick, back, beacon and notification, and asserts on the text dump of the screen. In that dump a
 * view shows as its id, type and quoted text, an image as its source after <, and a dialog as
 * [dialog] title: message. Expected alert lines are built from the app's own string resources.
 * Where a job changes data, the test also reads the server's State or app singletons. Reactions
 * that need the server are checked with Wait, which polls for the text; immediate UI reactions are
 * checked on the screen that Run returns.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Runtime;
using Android.Widget;
using PrilaTra.Droid.Services;
using PrilaTra.Repositories;
using Xunit;

namespace PrilaTra.Tests
{
    /// <summary>One test a job, on the device as a user would use it.</summary>
    public class JobTests
    {
        /// <summary>
        /// Builds an alert's dialog line from the general title resource and the given message
        /// resource, in the dump's [dialog] title: message form.
        /// </summary>
        static string Alert(string resource) => "[dialog] " + Harness.Text("str_alert_title_general") + ": " + Harness.Text(resource);

        [Fact]
        public void StartShowsLoginThenRadioForAStoredUser()
        {
            using var h = new Harness();
            var screen = h.Start();
            Assert.Contains("et_email EditText", screen);
            Assert.Contains("btn_login Button \"Inloggen\"", screen);

            // Signing in and then starting a new phone on the same data directory skips the login
            // screen, because the user was stored.
            h.SignIn();
            h.Start();
            h.Wait("PageTitle TextView \"Luisteren\"");
            h.Run("tap menuButton");
            h.Wait("username TextView \"Jan Jansen\"");
        }

        [Fact]
        public void SignInChecksEmailThenPasswordThenTheServer()
        {
            using var h = new Harness();
            h.Start();
            Assert.Contains(Alert("str_register_empty_email"), h.Run("tap btn_login"));
            h.Run("tap Ok", "type et_email jan@", "type et_password geheim123");
            // An address without a domain part gets the same empty-email alert as no address at
            // all.
            Assert.Contains(Alert("str_register_empty_email"), h.Run("tap btn_login"));
            h.Run("tap Ok", "type et_email jan@voorbeeld.nl", "type et_password  ");
            Assert.Contains(Alert("str_register_empty_password"), h.Run("tap btn_login"));
            h.Run("tap Ok", "type et_password fout");
            // Local checks answer at once in Run's screen, but a wrong password needs the server's
            // reply, so that alert is waited for.
            h.Run("tap btn_login");
            h.Wait(Alert("str_register_error"));
            h.Run("tap Ok", "type et_password geheim123", "tap btn_login");
            h.Wait("PageTitle TextView \"Luisteren\"");
            Assert.Equal(1, UserRepository.Instance.getUser().ID);
        }

        [Fact]
        public void RegisterChecksTheFormThenSignsInWithThePhoto()
        {
            using var h = new Harness();
            h.Start();
            h.Run("tap tv_register");
            // Registration errors use their own title resource, unlike Alert.
            string Error(string r) => "[dialog] " + Harness.Text("alert_error_title") + ": " + Harness.Text(r);
            Assert.Contains(Error("alert_error_email_not_set_message"), h.Run("type tv_firstname Piet", "type tv_lastname Puk", "tap button_register"));
            h.Run("tap Ok", "type tv_email piet@voorbeeld");
            Assert.Contains(Error("alert_error_email_not_set_message"), h.Run("tap button_register"));
            h.Run("tap Ok", "type tv_email piet@voorbeeld.nl");
            Assert.Contains(Error("alert_error_password_not_set_message"), h.Run("tap button_register"));
            h.Run("tap Ok", "type tv_password pukkie12", "type tv_password_repeat pukkie13");
            Assert.Contains(Error("alert_error_password_not_same_message"), h.Run("tap button_register"));
            h.Run("tap Ok", "type tv_password_repeat pukkie12");
            // With valid fields but the terms box unchecked, the dialog names the terms and
            // conditions.
            Assert.Contains("algemene voorwaarden", h.Run("tap button_register"));
            h.Run("tap Ok", "check cb_terms_conditions", "tap iv_pick_image");
            Assert.Contains("<" + Path.GetFullPath(PicturePath()), h.Run("pick " + PicturePath()));

            h.Run("tap button_register");
            h.Wait("PageTitle TextView \"Luisteren\"");
            h.Run("tap menuButton");
            h.Wait("username TextView \"Piet Puk\"");
            // The server stored a picture for the new account, so the photo went up with the
            // registration.
            var piet = h.Server.State.Users.Single(u => u.user_email == "piet@voorbeeld.nl");
            Assert.NotNull(piet.picture);

            // After logging out, registering the same address again is refused by the server as
            // already used.
            h.Run("tap logoutButton", "tap Uitloggen", "tap tv_register", "type tv_email piet@voorbeeld.nl", "type tv_password a1",
                "type tv_password_repeat a1", "check cb_terms_conditions", "tap button_register");
            h.Wait(Error("alert_error_email_already_used"));
            h.Run("tap Ok");
            // With the server stopped the request fails and the generic error appears.
            h.Server.StopAsync().Wait();
            h.Run("tap button_register");
            h.Wait(Error("alert_error_generic_message"));
        }

        [Fact]
        public void PasswordResetAnswersUnknownAndKnownAddresses()
        {
            using var h = new Harness();
            h.Start();
            h.Run("tap tv_passwordReset", "type et_email geen-adres");
            // A value without @ and domain is rejected at once. Only the known address produces a
            // mail, as the single Outbox entry shows.
            Assert.Contains(Alert("str_register_empty_email"), h.Run("tap btn_send"));
            h.Run("tap Ok", "type et_email niemand@voorbeeld.nl", "tap btn_send");
            h.Wait(Alert("str_register_no_user"));
            h.Run("tap Ok", "type et_email els@voorbeeld.nl", "tap btn_send");
            h.Wait(Alert("str_passwordreset_sent"));
            // Confirming the sent alert returns to the login screen.
            Assert.Contains("btn_login", h.Run("tap Ok"));
            Assert.Equal("els@voorbeeld.nl", h.Server.State.Outbox.Single().to);
        }

        [Fact]
        public void GuestSkipsToTheRadio()
        {
            using var h = new Harness();
            h.Start();
            var screen = h.Run("tap btn_skip");
            Assert.Contains("PageTitle TextView \"Luisteren\"", screen);
            Assert.Null(UserRepository.Instance.getUser());
        }

        [Fact]
        public void RadioPlaysSwitchesStreamsAndListsTheSongs()
        {
            using var h = new Harness();
            h.Start();
            h.Run("tap btn_skip", "tap ib_play");
            // The pause icon shows while playing. The title comes from the stream's metadata, so
            // it is waited for.
            Assert.Contains("playPauseButton ImageView <ic_pause_icon>", h.Wait("tv_song TextView \"Is dit alles\""));
            Assert.Contains("tv_artist TextView \"Doe Maar\"", h.Phone.Screen());

            // Source 3 sends one title and then another. The second may take up to 12 seconds, and
            // the earlier song stays listed as a history row with its artist.
            h.Run("check rb_source3");
            h.Wait("tv_song TextView \"Sorry\"");
            var screen = h.Wait("tv_song TextView \"Oceans\"", 12);
            Assert.Contains("row 1: tv_time", screen);
            Assert.Contains("row 2: tv_time", screen);
            Assert.Contains("tv_song TextView \"Sorry\" | tv_artist TextView \"Kensington\"", screen);

            // Tapping the now-playing bar pauses: the icon turns back to play and the background
            // service stops playing.
            Assert.Contains("playPauseButton ImageView <ic_pause_play_button>", h.Run("tap playingMusicCont"));
            Assert.False(StreamingBackgroundService.IsPlaying());
            Assert.Contains("[intent] android.intent.action.VIEW https://www.radio-station.example/donatie/", h.Run("tap btn_donate"));
        }

        [Fact]
        public void NewsListsOpensAndSharesAPost()
        {
            using var h = new Harness();
            h.Start();
            // The braces in the new title must come through unchanged in the details view and in
            // the share text.
            lock (h.Server.State) h.Server.State.Posts.Single(p => p.ID == 101).post_title = "Nieuwe ochtendshow {7 uur}";
            h.Run("tap btn_skip", "tap menuButton", "row lv_menu 1");
            h.Wait("post_title TextView \"Kerstconcert\"");
            // Row 1 of the news list is post 101, whose changed title the details then show.
            var screen = h.Run("row lv_news 1");
            Assert.Contains("tv_title TextView \"Nieuwe ochtendshow {7 uur}\"", screen);
            Assert.Contains("tv_content TextView \"Vanaf maandag start de nieuwe ochtendshow om zeven uur.\"", screen);
            // The share text is the app name, the title and the post link built from its ID,
            // separated by newlines.
            Assert.Contains("android.intent.action.SEND text/plain android.intent.extra.TEXT=\"PrilaTra:\\nNieuwe ochtendshow {7 uur}\\nhttps://www.radio-station.example/?p=101\"",
                h.Run("tap ll_share"));
        }

        [Fact]
        public void TopAndTipPagesShowInTheWebView()
        {
            using var h = new Harness();
            h.Start();
            var screen = h.Run("tap btn_skip", "tap menuButton", "row lv_menu 2");
            Assert.Contains("PageTitle TextView \"TOP 25\"", screen);
            Assert.Contains("wv_webview WebView url=https://www.radio.example/top-25/", screen);
            screen = h.Run("tap menuButton", "row lv_menu 3");
            Assert.Contains("wv_webview WebView url=https://www.radio.example/tip5/", screen);
            Android.Webkit.WebView webView = null;
            // The WebView object itself is read to check the scripts it was given; exactly one
            // ran, and it hides the page header.
            Android.Runtime.Host.Invoke(() => h.Phone.Find("wv_webview", out webView));
            Assert.Contains("jQuery('header').hide()", webView.Scripts.Single());
        }

        [Fact]
        public void MessagesRefreshAndSendOnlyWhenSignedIn()
        {
            using var h = new Harness();
            h.Start();
            h.Run("tap btn_skip", "tap menuButton", "row lv_menu 4");
            h.Wait("text TextView \"Goedemorgen studio!\"");
            var guest = "Je moet ingelogd zijn om berichten naar de studio te kunnen sturen";
            // A guest can read the messages, but typing brings up the sign-in notice, and OK
            // empties the field.
            Assert.Contains(guest, h.Run("type et_message Hoi"));
            Assert.Contains("et_message EditText \"\"", h.Run("tap Ok"));

            h.SignIn();
            h.Run("tap menuButton", "row lv_menu 4", "type et_message Draai eens wat", "tap btn_send");
            h.Wait("name TextView \"Jan Jansen\" | text TextView \"Draai eens wat\"");
            // A message added on the server appears without any tap, so the list refreshes itself
            // within 15 seconds.
            lock (h.Server.State) h.Server.State.Messages.Add(new Server.Station.Message { Name = "Els de Vries", Text = "Goed idee", User_id = 2 });
            h.Wait("text TextView \"Goed idee\"", 15);

            // A message of only spaces, which the server refuses.
            Host.Invoke(() => { h.Phone.Find("et_message", out EditText field); field.Text = "   "; });
            h.Run("tap btn_send");
            // The unknown-error alert must come with no progress indicator left on screen.
            Assert.DoesNotContain("[progress]", h.Wait(Alert("str_alert_unknown")));
        }

        [Fact]
        public void ProfileShowsSavesAndUploadsAPhoto()
        {
            using var h = new Harness();
            h.Start();
            h.Run("tap btn_skip", "tap menuButton", "row lv_menu 5");
            var failed = "[dialog] " + Harness.Text("title_alert_error") + ": " + Harness.Text("msg_alert_error_default");
            // As a guest the profile cannot load, and saving fails with the same dialog without
            // recording a crash.
            h.Wait(failed);
            Assert.Contains(failed, h.Run("tap Ok", "type et_email gast@voorbeeld.nl", "tap btn_save"));
            Assert.Empty(Host.Crashes);

            h.SignIn();
            h.Run("tap menuButton", "row lv_menu 5");
            h.Wait("et_email EditText \"jan@voorbeeld.nl\"");
            h.Run("type et_email jan@");
            Assert.Contains("[dialog] " + Harness.Text("title_alert_error") + ": " + Harness.Text("msg_alert_wrong_email"), h.Run("tap btn_save"));
            h.Run("tap Ok", "type et_email jan@voorbeeld.nl", "type et_firstname Johan", "tap button_gallery", "pick " + PicturePath(), "tap btn_save");
            // The header name updates after the save, and the image view then shows the server's
            // upload path for the stored file name.
            h.Wait("name TextView \"Johan Jansen\"");
            var jan = h.Server.State.Users.Single(u => u.ID == 1);
            Assert.Equal("Johan", jan.first_name);
            h.Wait("profileImageView ImageView <" + h.Server.Url.TrimEnd('/') + "/uploads/" + jan.picture);

            h.Run("tap button_camera");
            h.Run("pick " + PicturePath(), "tap btn_save");
            // A camera pick uploads again; this server's second upload is named upload2.jpg.
            h.Wait("/uploads/upload2.jpg");
        }

        [Fact]
        public void DrawerBackAndLogOut()
        {
            using var h = new Harness();
            h.SignIn();
            var screen = h.Run("tap menuButton");
            // Six menu titles show for a signed-in user.
            Assert.Equal(6, screen.Split('\n').Count(l => l.Contains("tv_title TextView")));
            h.Run("row lv_menu 1");
            h.Wait("post_title");
            Assert.Contains("backButton ImageButton", h.Run("row lv_news 0"));
            // Back from the details returns to the news list, and the details title is gone.
            screen = h.Run("back");
            Assert.Contains("lv_news ListView", screen);
            Assert.DoesNotContain("tv_title TextView \"Kerstconcert\"", screen);

            h.Run("tap menuButton", "tap logoutButton");
            // Cancelling the logout dialog keeps the current page. Confirming returns to login and
            // clears the stored user.
            Assert.Contains("lv_news", h.Run("tap Annuleren"));
            screen = h.Run("tap logoutButton", "tap Uitloggen");
            Assert.Contains("btn_login", screen);
            Assert.Null(UserRepository.Instance.getUser());
            Assert.Equal("(app ended)\n", h.Run("back"));
        }

        [Fact]
        public void BeaconInRangeNotifiesAndFillsItsSlot()
        {
            using var h = new Harness();
            h.SignIn();
            h.Start();
            var uuid = GenericConstants.BEACON_UUID;
            // A beacon whose UUID differs from BEACON_UUID gives no notification within 1.5
            // seconds.
            Assert.DoesNotContain("[notification", h.Run("beacon 00000000-0000-0000-0000-000000000000 7 3", "wait 1.5"));
            h.Run("beacon " + uuid + " 7 3");
            h.Wait("[notification 0] Goed gedaan!: Je hebt het plaatje \"Diamant 3\" gevonden!");
            var screen = h.Run("notification 0");
            // The two numbers after the UUID select the slot: 7 3 fills iv_7_3, while iv_7_1 still
            // shows its placeholder.
            Assert.Contains("iv_7_3 ImageView <_7_3>", screen);
            Assert.Contains("iv_7_1 ImageView <placeholder_7_1>", screen);
            h.Run("tap menuButton", "row lv_menu 0");
            // After menu row 0 is opened, the application's private BeaconFound field, read here
            // by reflection, is null.
            var beaconFound = typeof(Droid.MainApplication).GetField("BeaconFound", BindingFlags.Instance | BindingFlags.NonPublic);
            Assert.Null(beaconFound.GetValue(Droid.MainActivity.Instance.Application));

            h.Start();
            h.Run("beacon " + uuid + " 7 1");
            h.Wait("[notification 0] Goed gedaan!: Je hebt het plaatje \"Diamant 1\" gevonden!");
            screen = h.Run("notification 0");
            Assert.Contains("iv_7_1 ImageView <_7_1>", screen);
            // After a restart both found images show, so they were stored on the device.
            Assert.Contains("iv_7_3 ImageView <_7_3>", screen);

            var beacon = GenericConstants.Beacons.Single(b => b.ID == 78);
            // A job for beacon 78 registered two seconds ahead is not shown at once, but it
            // arrives within six seconds.
            Android.Runtime.Host.Invoke(() => ((NotificationService)NotificationService.Instance)
                .RegisterNotificationJob(Droid.MainActivity.Instance, beacon, System.DateTime.Now.AddSeconds(2)));
            Assert.DoesNotContain("Diamant 7", h.Phone.Screen());
            h.Wait("Je hebt het plaatje \"Diamant 7\" gevonden!", 6);
        }

        /// <summary>
        /// A 60 by 40 orange PNG in the temp folder, written once and reused by later calls and
        /// tests.
        /// </summary>
        internal static string PicturePath()
        {
            var path = Path.Combine(Path.GetTempPath(), "prilatra-photo.png");
            if (!File.Exists(path))
            {
                using var bitmap = new SkiaSharp.SKBitmap(60, 40);
                bitmap.Erase(SkiaSharp.SKColors.Orange);
                using var data = SkiaSharp.SKImage.FromBitmap(bitmap).Encode(SkiaSharp.SKEncodedImageFormat.Png, 100);
                File.WriteAllBytes(path, data.ToArray());
            }
            return path;
        }
    }
}
