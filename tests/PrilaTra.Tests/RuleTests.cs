/*
 * Checks the helpers that the app's jobs rest on. It covers song metadata from the player, ICY
 * metadata read from the test server's streams, and form validation with its error bag and dialog.
 * It also covers the date, preference, screen, font, navigation and async helpers. The tests that
 * need an activity or the server start a Harness first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Android.Widget;
using PrilaTra.Droid;
using PrilaTra.Droid.Helpers;
using Xunit;

namespace PrilaTra.Tests
{
    /// <summary>The rules the jobs rest on.</summary>
    public class RuleTests
    {
        [Fact]
        public void MetaDataSplitsArtistAndTitleAndSkipsRepeatsAndNull()
        {
            var helper = new AudioPlayerHelper();
            var heard = new List<SongObject>();
            helper.MetaDataChanged += (s, song) => heard.Add(song);

            // The StreamTitle='...' wrapper is removed, and the rest is split at the dash with the
            // artist first.
            helper.metaDataChanged("StreamTitle='Doe Maar - Is dit alles';");
            helper.metaDataChanged("Doe Maar - Is dit alles");
            // Without a separator the whole text is the title and the artist is empty. <null>
            // raises no event, and with two separators the text is not split at all.
            helper.metaDataChanged("Jingle");
            helper.metaDataChanged("<null>");
            helper.metaDataChanged("A - B - C");

            Assert.Equal(new[] { "Is dit alles", "Is dit alles", "Jingle", "A - B - C" }, heard.Select(s => s.Title));
            Assert.Equal(new[] { "Doe Maar", "Doe Maar", "", "" }, heard.Select(s => s.Artist));
            // The playlist is newest first and holds the repeated song once, although the event
            // fired for it twice.
            Assert.Equal(new[] { "A - B - C", "Jingle", "Is dit alles" }, helper.Playlist.Select(s => s.Title));
        }

        [Fact]
        public void IcyMetadataKeepsOnlyQuotedKeyValueParts()
        {
            // Only key='value' parts between semicolons are kept. Broken and Other=x lack quotes
            // and are dropped, while an empty quoted value stays.
            var meta = IcyStreamMeta.parseMetadata("StreamTitle='Golden Earring - Radar Love';StreamUrl='';Broken;Other=x;");
            Assert.Equal("Golden Earring - Radar Love", meta["StreamTitle"]);
            Assert.Equal("", meta["StreamUrl"]);
            Assert.Equal(2, meta.Count);
            // A repeated key throws ArgumentException, and a quote inside the value leaves the
            // result empty.
            Assert.Throws<ArgumentException>(() => IcyStreamMeta.parseMetadata("A='1';A='2';"));
            Assert.Empty(IcyStreamMeta.parseMetadata("StreamTitle='It's';"));
        }

        [Fact]
        public void IcyStreamReadsTheTitleAfterTheAudioBytes()
        {
            using var h = new Harness();
            var meta = new IcyStreamMeta(new Java.Net.URL(GenericConstants.SOURCE_2));
            Assert.Equal("Frans Bauer", meta.getArtist());
            Assert.Equal("Frans Bauer - Heb je even voor mij", meta.getMetadata()["StreamTitle"]);
            Assert.False(meta.IsError());

            // A title that fills its block with no padding, and an address that sends no metadata.
            h.Server.State.Streams["1"] = new List<string> { "André Hazes - Een beetje verliefd" };
            Assert.Equal("André Hazes - Een beetje verliefd", new IcyStreamMeta(new Java.Net.URL(GenericConstants.SOURCE_1)).getMetadata()["StreamTitle"]);
            // A plain API address sends no metadata, so the artist is empty and IsError is set.
            var plain = new IcyStreamMeta(new Java.Net.URL(GenericConstants.API_URL + "wp/v2/app/messages"));
            Assert.Equal("", plain.getArtist());
            Assert.True(plain.IsError());
        }

        [Fact]
        public void FormHelperCollectsEveryFailedRuleInTheBag()
        {
            using var h = new Harness();
            h.Start();
            var bag = new ErrorMessageBag();
            var fields = new[]
            {
                new FormField("Naam", "  ", true),
                new FormField("E-mail", "jan@voorbeeld", false, FormField.FormFieldType.email),
                new FormField("Leeftijd", "12.5", false, FormField.FormFieldType.number) { MaxLength = 3 },
                new FormField("Bedrag", "abc", false, FormField.FormFieldType.decimalNumber) { MinLength = 5 },
                new FormField("Optioneel", "", false, FormField.FormFieldType.email) { MinLength = 5 },
                new FormField("Goed", "12", true, FormField.FormFieldType.number)
            };
            // Every field is checked and all failures are kept. Naam is blank though required, and
            // the e-mail has no top-level domain. 12.5 is not a whole number, and its four
            // characters exceed MaxLength 3. abc is not a decimal, and its three characters fall
            // below MinLength 5. The empty optional e-mail skips its rules despite MinLength 5.
            var helper = new FormHelper(MainActivity.Instance, bag, fields);
            Assert.False(helper.Validate());
            Assert.Equal(new[] { true, true, true, true, false, false }, fields.Select(f => f.HasError));

            Host.Invoke(() => bag.DisplayErrors(MainActivity.Instance));
            var screen = h.Phone.Screen();
            // One dialog lists each message on its own line, in field order and then rule order.
            Assert.Contains("[dialog] Oeps!: Het volgende ging fout:\\n\\nNaam is nog niet ingevuld!\\nE-mail is geen geldig emailadres\\nLeeftijd is geen geldig getal\\nLeeftijd is bevat meer dan: 3 letters\\nBedrag is geen comma getal\\nBedrag is bevat minder dan: 5 letters [OK]", screen);
            var longDomain = new FormField("E-mail", "studio@omroep.radio", true, FormField.FormFieldType.email);
            // A longer top-level domain is accepted, and with only passing fields Validate returns
            // true.
            Assert.True(new FormHelper(MainActivity.Instance, new ErrorMessageBag(), new[] { fields[5], longDomain }).Validate());
        }

        [Fact]
        public void HelpersWithoutACaller()
        {
            using var h = new Harness();
            h.Start();
            var activity = MainActivity.Instance;

            Assert.Equal("1970-01-01 00:01:40", DateHelper.UnixTimeStampToDateTime("100").ToUniversalTime().ToString("yyyy-MM-dd HH:mm:ss"));
            // 25 minutes is 1500 seconds, or 1,500,000 milliseconds.
            Assert.Equal(1500L * 1000, DateHelper.DateTimeToMiliSeconds(new DateTime(1970, 1, 1, 0, 25, 0, DateTimeKind.Local)));
            try
            {
                // On a phone set to Dutch time the epoch values stay in UTC.
                Environment.SetEnvironmentVariable("TZ", "Europe/Amsterdam");
                // ClearCachedData makes TimeZoneInfo.Local read the new TZ. The finally block
                // restores it, so later tests see the default zone.
                TimeZoneInfo.ClearCachedData();
                Assert.Equal(1500L * 1000, DateHelper.DateTimeToMiliSeconds(new DateTime(1970, 1, 1, 0, 25, 0, DateTimeKind.Utc)));
                Assert.Equal("1765584000", DateHelper.DateTimeToUnixTimeStamp(DateHelper.UnixTimeStampToDateTime("1765584000")));
            }
            finally
            {
                Environment.SetEnvironmentVariable("TZ", null);
                TimeZoneInfo.ClearCachedData();
            }

            var preferences = new PreferenceHelper(activity);
            Assert.True(preferences.getFirstTime());
            preferences.SetFirstTime();
            // A new helper on the same activity also reads false, so the flag is stored rather
            // than held in the instance.
            Assert.False(new PreferenceHelper(activity).getFirstTime());

            // 16 dp gives 32 px, a density factor of 2 on this device.
            Assert.Equal(32f, AndroidHelper.pxFromDp(activity, 16));
            Assert.Equal(112, AndroidHelper.GetActionBarSize(activity));
            Assert.Equal("Radio", AndroidHelper.FirstCharToUpper("radio"));
            var picked = Host.Invoke(() =>
            {
                h.Phone.Find("et_email", out EditText field);
                // The date text is parsed with the given format and becomes the date of the dialog
                // that the field opens on click.
                AndroidHelper.SetDatePicker(activity, field, "13-12-2026", "dd-MM-yyyy");
                field.PerformClick();
                return Host.Dialogs.OfType<Android.App.DatePickerDialog>().Single();
            });
            Assert.Equal(new DateTime(2026, 12, 13), picked.Date);
            Host.Invoke(picked.Dismiss);

            Assert.Null(FontHelper.GetFont("raleway", PrilaTra.Droid.Resource.Font.raleway, activity));
            var border = Host.Invoke(() => FontHelper.GetBorder(Android.Graphics.Color.White, 5, Android.Graphics.Color.Rgb(28, 136, 188), 5));
            // The radius of 5 comes back as 10, the same doubling that pxFromDp shows.
            Assert.Equal(10f, border.CornerRadius);

            h.Run("tap btn_skip", "tap menuButton", "row lv_menu 1");
            h.Wait("post_title");
            h.Run("row lv_news 0");
            var top = Host.Invoke(() => NavigationHelper.getCurrentTopFragment(activity.SupportFragmentManager));
            Assert.IsType<PrilaTra.Droid.Fragments.NieuwsDetailsFragment>(top);

            // RunSync blocks until the async lambda, which yields first, returns its value.
            Assert.Equal(42, AsyncHelper.RunSync(async () => { await System.Threading.Tasks.Task.Yield(); return 42; }));
        }
    }
}
