// Stand-in for the station's server: the WordPress API endpoints the app calls and the three
// audio streams with ICY metadata, working on state held in memory that a seed file fills.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace Server
{
    /// <summary>
    /// Answers the app's WordPress-style requests and stream requests from the one in-memory
    /// Station, with a lock around each handler. Every answer, errors included, goes out with HTTP
    /// status 200 and a JSON body, where the WordPress REST API sets the response status from the
    /// error, such as 403 for the JWT plugin's token errors. A status inside the body does not
    /// change this. Logging is cleared, so requests leave no trace on the console.
    /// </summary>
    public class StationServer
    {
        public Station State { get; }
        readonly WebApplication app;

        public string Url => app.Urls.First();

        StationServer(WebApplication app, Station state) { this.app = app; State = state; }

        /// <summary>Builds the server from its command line: --urls URL [--seed FILE].</summary>
        public static StationServer Create(string[] args)
        {
            var seed = Path.Combine(AppContext.BaseDirectory, "seed.json");
            for (int i = 0; i + 1 < args.Length; i++) if (args[i] == "--seed") seed = args[i + 1];
            var builder = WebApplication.CreateSlimBuilder(args);
            builder.Logging.ClearProviders();
            var app = builder.Build();
            var state = Station.Load(seed);
            Map(app, state);
            return new StationServer(app, state);
        }

        public Task StartAsync() => app.StartAsync();
        public Task RunAsync() => app.RunAsync();
        public Task StopAsync() => app.StopAsync();

        static IResult Json(object value) => Results.Text(JsonSerializer.Serialize(value), "application/json");

        /// <summary>
        /// Used for every rejected token: missing on a members-only route, unknown or expired. The
        /// JWT plugin instead passes on the decoder's own message, such as a different one for an
        /// expired token.
        /// </summary>
        static readonly object InvalidToken = new { code = "jwt_auth_invalid_token", message = "Wrong number of segments", data = new { status = 403 } };

        static void Map(WebApplication app, Station s)
        {
            // An endpoint behind sign-in: the bearer token must be one the server issued and not yet expired.
            void Auth(string method, string path, Func<HttpRequest, Station.User, IFormCollection, IResult> handler) =>
                app.MapMethods("/wp-json/" + path, new[] { method }, async (HttpRequest req) =>
                {
                    var form = await ReadForm(req);
                    var user = s.UserForToken(Bearer(req));
                    if (user == null) return Json(InvalidToken);
                    lock (s) return handler(req, user, form);
                });

            void Open(string method, string path, Func<HttpRequest, IFormCollection, IResult> handler) =>
                app.MapMethods("/wp-json/" + path, new[] { method }, async (HttpRequest req) =>
                {
                    var form = await ReadForm(req);
                    // A request that sends a token gets it checked, as the JWT plugin does.
                    var token = Bearer(req);
                    if (token != null && s.UserForToken(token) == null) return Json(InvalidToken);
                    lock (s) return handler(req, form);
                });

            // Looks the username up by e-mail, ignoring case, or by exact display name, where
            // WordPress signs in by login name or e-mail. user_nicename is filled with the display
            // name rather than a separate slug.
            Open("POST", "jwt-auth/v1/token", (req, f) =>
            {
                var user = s.Users.FirstOrDefault(u => string.Equals(u.user_email, f["username"], StringComparison.OrdinalIgnoreCase) || u.display_name == f["username"]);
                if (user == null) return Json(new { code = "[jwt_auth] invalid_email", message = "Onbekend e-mailadres.", data = new { status = 403 } });
                if (user.password != f["password"]) return Json(new { code = "[jwt_auth] incorrect_password", message = "Het wachtwoord is onjuist.", data = new { status = 403 } });
                return Json(new { token = s.IssueToken(user), user_email = user.user_email, user_nicename = user.display_name, user_display_name = user.display_name });
            });

            app.MapGet("/wp-json/refreshtoken", (HttpRequest req) =>
            {
                lock (s)
                {
                    var fresh = s.Refresh(req.Query["token"]);
                    return fresh == null ? Json(InvalidToken) : Json(new { token = fresh });
                }
            });

            Open("POST", "wp/v2/register", (req, f) =>
            {
                string email = f["email"], password = f["password"];
                if (string.IsNullOrWhiteSpace(email) || string.IsNullOrWhiteSpace(password)) return Json(new { code = 400, message = "E-mailadres en wachtwoord zijn verplicht." });
                if (s.Users.Any(u => string.Equals(u.user_email, email, StringComparison.OrdinalIgnoreCase))) return Json(new { code = 406, message = "Dit e-mailadres is al in gebruik." });
                s.Users.Add(new Station.User { ID = s.NextId(), user_email = email, password = password, first_name = f["firstname"], last_name = f["lastname"], display_name = email.Split('@')[0] });
                return Json(new { code = 200, message = "Account aangemaakt." });
            });

            Open("POST", "wp/v2/gebruikers/forgot_password", (req, f) =>
            {
                var user = s.Users.FirstOrDefault(u => string.Equals(u.user_email, f["user_email"], StringComparison.OrdinalIgnoreCase));
                if (user == null) return Json(new { success = false });
                s.Outbox.Add(new Station.Mail { to = user.user_email, from = "noreply@radio-station.example", subject = "Wachtwoord opnieuw instellen", text = "Stel je wachtwoord opnieuw in." });
                return Json(new { success = true });
            });

            Auth("POST", "wp/v2/gebruiker/get", (req, me, f) =>
            {
                var user = s.Users.FirstOrDefault(u => string.Equals(u.user_email, f["email"], StringComparison.OrdinalIgnoreCase));
                return user == null ? Json(new { code = "rest_user_invalid", message = "Onbekende gebruiker." }) : Json(user.Public(Base(req)));
            });

            Auth("GET", "wp/v2/group/members/{id}", (req, me, f) =>
            {
                var user = s.Users.FirstOrDefault(u => u.ID.ToString() == (string)req.RouteValues["id"]);
                return user == null ? Json(new { code = "rest_user_invalid", message = "Onbekende gebruiker." }) : Json(new { user = user.Public(Base(req)) });
            });

            Open("POST", "wp/v2/group/posts", (req, f) =>
            {
                var type = (string)f["post_type"];
                // Forum posts are for members only.
                if (type != "nieuws" && s.UserForToken(Bearer(req)) == null) return Json(InvalidToken);
                int.TryParse(f["offset"], out var offset);
                int.TryParse(f["numberposts"], out var count);
                var posts = s.Posts.Where(p => p.post_type == type).OrderByDescending(p => p.post_date).Skip(offset);
                if (count > 0) posts = posts.Take(count);
                return Json(new { posts = posts.ToList() });
            });

            Auth("GET", "wp/v2/group/posts/{id}", (req, me, f) =>
            {
                var post = s.Posts.FirstOrDefault(p => p.ID.ToString() == (string)req.RouteValues["id"]);
                return post == null ? Json(new { code = "rest_post_invalid_id", message = "Ongeldig bericht-ID." }) : Json(post);
            });

            Open("GET", "wp/v2/app/messages", (req, f) => Json(new { messages = Enumerable.Reverse(s.Messages).ToList() }));

            Auth("POST", "wp/v2/app/messages/new", (req, me, f) =>
            {
                if (string.IsNullOrWhiteSpace(f["text"])) return Json(new { code = 400, message = "Leeg bericht." });
                s.Messages.Add(new Station.Message { Name = f["username"], Text = f["text"], User_id = me.ID, Picture = me.Public(Base(req)).profile_picture });
                return Json(new { code = 200 });
            });

            Auth("POST", "wp/v2/gebruikers/updateUserProfile", (req, me, f) =>
            {
                if (f["id"] != me.ID.ToString()) return Json(new { success = false, message = "Je kunt alleen je eigen profiel wijzigen." });
                string email = f["user_email"];
                if (!string.IsNullOrEmpty(email) && s.Users.Any(u => u != me && string.Equals(u.user_email, email, StringComparison.OrdinalIgnoreCase)))
                    return Json(new { success = false, message = "Dit e-mailadres is al in gebruik." });
                if (f.ContainsKey("first_name")) me.first_name = f["first_name"];
                if (f.ContainsKey("last_name")) me.last_name = f["last_name"];
                if (!string.IsNullOrEmpty(email)) me.user_email = email;
                var file = f.Files["file"];
                if (file != null && file.Length > 0) me.picture = s.Upload(file);
                return Json(new { success = true, user = me.Public(Base(req)) });
            });

            Auth("POST", "wp/v2/gebruikers/updateProfilePicture", (req, me, f) =>
            {
                me.picture = null;
                return Json(new { success = true });
            });

            Auth("POST", "wp/v2/gebruikers/resetPassword", (req, me, f) =>
            {
                if (me.password != f["old_password"]) return Json(new { success = false, message = "Het oude wachtwoord is onjuist." });
                if (string.IsNullOrWhiteSpace(f["new_password"])) return Json(new { success = false, message = "Het nieuwe wachtwoord is leeg." });
                me.password = f["new_password"];
                return Json(new { success = true });
            });

            Auth("POST", "wp/v2/gebruikers/notificatons_token", (req, me, f) =>
            {
                me.notif_token = f["notif_token"];
                return Json(new { success = true });
            });

            Auth("POST", "wp/v2/events/get_all", (req, me, f) =>
            {
                int.TryParse(f["offset"], out var offset);
                int.TryParse(f["numberpages"], out var count);
                var events = s.Events.OrderBy(e => e.start_date).Skip(offset);
                if (count > 0) events = events.Take(count);
                return Json(new { events = events.ToList() });
            });

            foreach (var adding in new[] { true, false })
                Auth("POST", "wp/v2/events/attendee/" + (adding ? "add" : "remove"), (req, me, f) =>
                {
                    var ev = s.Events.FirstOrDefault(e => e.ID.ToString() == f["event_id"]);
                    if (ev == null || !int.TryParse(f["user_id"], out var userId)) return Json(new { success = false });
                    if (adding && !ev.attendees.Contains(userId)) ev.attendees.Add(userId);
                    if (!adding) ev.attendees.Remove(userId);
                    return Json(new { success = true });
                });

            Auth("GET", "wp/v2/group", (req, me, f) => Json(new { groups = s.Groups.Select(g => new { g.ID, g.name }).ToList() }));

            Auth("GET", "wp/v2/group/{id}/members", (req, me, f) =>
            {
                var group = s.Groups.FirstOrDefault(g => g.ID.ToString() == (string)req.RouteValues["id"]);
                var members = group == null ? new List<Station.PublicUser>() : s.Users.Where(u => group.members.Contains(u.ID)).Select(u => u.Public(Base(req))).ToList();
                return Json(new { users = members });
            });

            Auth("POST", "wp/v2/group/posts/comments/get_all", (req, me, f) =>
                Json(new { comments = s.Comments.Where(c => c.post.ToString() == f["post_id"]).ToList() }));

            Auth("POST", "wp/v2/group/posts/comments/create", (req, me, f) =>
            {
                if (!int.TryParse(f["post"], out var postId) || s.Posts.All(p => p.ID != postId)) return Json(new { code = "rest_post_invalid_id", message = "Ongeldig bericht-ID." });
                var comment = new Station.Comment { ID = s.NextId(), post = postId, author = int.TryParse(f["author"], out var a) ? a : me.ID, content = f["content"], date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
                s.Comments.Add(comment);
                return Json(comment);
            });

            Auth("POST", "wp/v2/group/posts/create", (req, me, f) =>
            {
                var file = f.Files["file"];
                var post = new Station.Post
                {
                    ID = s.NextId(), post_type = "forum", post_title = f["title"], post_content = f["content"],
                    post_date = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), category = f["category[]"].ToString(), group = f["groups"],
                    image = file != null && file.Length > 0 ? Base(req) + "uploads/" + s.Upload(file) : null
                };
                post.GUID = Base(req) + "?p=" + post.ID;
                s.Posts.Add(post);
                return Json(post);
            });

            Auth("GET", "wp/v2/group/promo", (req, me, f) => Json(new { promo = s.Posts.FirstOrDefault(p => p.ID == s.PromoId) }));

            Auth("POST", "wp/v2/email", (req, me, f) =>
            {
                if (string.IsNullOrWhiteSpace(f["to"])) return Json(new { success = false });
                s.Outbox.Add(new Station.Mail { to = f["to"], from = f["from"], subject = f["subject"], text = f["text"] });
                return Json(new { success = true });
            });

            app.MapGet("/uploads/{name}", (string name) =>
            {
                lock (s) return s.Uploads.TryGetValue(name, out var bytes) ? Results.Bytes(bytes, "image/jpeg") : Results.NotFound();
            });

            app.MapGet("/stream/{n}", async (HttpContext ctx, string n) =>
            {
                string title;
                lock (s)
                {
                    if (!s.Streams.TryGetValue(n, out var songs)) { ctx.Response.StatusCode = 404; return; }
                    title = s.NextSong(n);
                }
                await WriteStream(ctx, title);
            });
        }

        /// <summary>Audio bytes with, when asked for, an ICY metadata block after every metaint bytes.</summary>
        static async Task WriteStream(HttpContext ctx, string title)
        {
            // Writes four blocks of 8192 zero bytes, each followed by the title block when ICY
            // metadata was asked for, and then ends the response. A real ICY stream keeps sending
            // encoded audio until the listener disconnects, and these zeros are not MPEG frames.
            const int metaInt = 8192;
            var icy = ctx.Request.Headers["Icy-MetaData"] == "1";
            ctx.Response.ContentType = "audio/mpeg";
            if (icy) ctx.Response.Headers["icy-metaint"] = metaInt.ToString();
            var audio = new byte[metaInt];
            var meta = Encoding.Latin1.GetBytes("StreamTitle='" + title + "';");
            var block = new byte[1 + (meta.Length + 15) / 16 * 16];
            block[0] = (byte)((meta.Length + 15) / 16);
            meta.CopyTo(block, 1);
            try
            {
                for (int i = 0; i < 4 && !ctx.RequestAborted.IsCancellationRequested; i++)
                {
                    await ctx.Response.Body.WriteAsync(audio, ctx.RequestAborted);
                    if (icy) await ctx.Response.Body.WriteAsync(block, ctx.RequestAborted);
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>The form fields and files; an empty multipart body has none.</summary>
        static async Task<IFormCollection> ReadForm(HttpRequest req)
        {
            if (!req.HasFormContentType) return FormCollection.Empty;
            try { return await req.ReadFormAsync(); }
            catch (InvalidDataException) { return FormCollection.Empty; }
            catch (IOException) { return FormCollection.Empty; }
        }

        static string Bearer(HttpRequest req)
        {
            var header = (string)req.Headers.Authorization;
            return header != null && header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
        }

        static string Base(HttpRequest req) => req.Scheme + "://" + req.Host + "/";
    }
}
