/*
 * Starts a StationServer on a loopback port that the system picks. It points the app at that
 * server through the API_URL and SOURCE_1 to SOURCE_3 environment variables and clears the
 * APIRepository singleton. Start then boots a Phone on a per-harness data directory, and Dispose
 * stops both and deletes that directory. These variables and singletons are process-wide, so the
 * assembly attribute turns off parallel test runs.
 */
using System;
using System.IO;
using Device;
using Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PrilaTra.Tests
{
    /// <summary>A fresh server on a free loopback port and a new phone pointed at it.</summary>
    public sealed class Harness : IDisposable
    {
        public StationServer Server { get; }
        public Phone Phone { get; private set; }
        /// <summary>
        /// One folder per harness, reused by every Start, so a restarted phone finds what the
        /// previous one stored.
        /// </summary>
        public string DataDir { get; } = Path.Combine(Path.GetTempPath(), "prilatra-" + Guid.NewGuid().ToString("N"));

        public Harness()
        {
            Server = StationServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
            Server.StartAsync().Wait();
            // TrimEnd followed by one slash gives exactly one trailing slash, whatever Server.Url
            // ends with.
            var url = Server.Url.TrimEnd('/') + "/";
            Environment.SetEnvironmentVariable("API_URL", url + "wp-json/");
            for (int i = 1; i <= 3; i++) Environment.SetEnvironmentVariable("SOURCE_" + i, url + "stream/" + i);
            APIRepository.Instance.Token = null;
            APIRepository.Instance.UserObject = null;
        }

        public string Start()
        {
            // The old phone is stopped before a new one opens the same data directory.
            Phone?.Stop();
            Phone = new Phone(DataDir);
            return Phone.Start();
        }

        public string Run(params string[] commands)
        {
            string screen = null;
            // Returns the screen after the last command, or null when no command is given.
            foreach (var c in commands) screen = Phone.Run(c);
            return screen;
        }

        /// <summary>Waits for the text on the screen and returns the screen.</summary>
        public string Wait(string text, double seconds = 10)
        {
            Assert.True(Phone.WaitFor(text, seconds), "screen never showed: " + text + "\n" + Phone.Screen());
            return Phone.Screen();
        }

        public string SignIn(string email = "jan@voorbeeld.nl", string password = "geheim123")
        {
            Start();
            Run("type et_email " + email, "type et_password " + password, "tap btn_login");
            return Wait("PageTitle TextView \"Luisteren\"");
        }

        public static string Text(string resourceName) =>
            Android.App.Application.Context.GetString(Android.App.Application.Context.Resources.GetIdentifier(resourceName, "string"));

        public void Dispose()
        {
            Phone?.Stop();
            Server.StopAsync().Wait();
            // DirectoryNotFoundException is an IOException, so a folder the phone never created is
            // ignored as well.
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}
