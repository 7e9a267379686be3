// The server stand-in's state: users, tokens, posts, messages, events, groups, comments, uploads,
// the outbox and the streams' song lists, loaded from a seed JSON file and kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text.Json;
using Microsoft.AspNetCore.Http;

namespace Server
{
    /// <summary>
    /// Keeps all state in memory and loses it when the process ends, unlike WordPress, which keeps
    /// it in its database. Users, posts and comments draw their IDs from one shared counter, where
    /// WordPress numbers each table on its own. Passwords are held and compared as plain text,
    /// where WordPress stores only hashes. Tokens are random hex strings looked up in a table, not
    /// signed JWTs.
    /// </summary>
    public class Station
    {
        public class User
        {
            public int ID { get; set; }
            public string user_email { get; set; }
            public string password { get; set; }
            public string first_name { get; set; }
            public string last_name { get; set; }
            public string display_name { get; set; }
            /// <summary>The uploaded photo's name, or a full URL from the seed.</summary>
            public string picture { get; set; }
            public string notif_token { get; set; }

            public PublicUser Public(string baseUrl) => new PublicUser
            {
                ID = ID, user_email = user_email, first_name = first_name, last_name = last_name, display_name = display_name,
                profile_picture = picture == null ? null : picture.Contains("://") ? picture : baseUrl + "uploads/" + picture
            };
        }

        public class PublicUser
        {
            public int ID { get; set; }
            public string user_email { get; set; }
            public string first_name { get; set; }
            public string last_name { get; set; }
            public string display_name { get; set; }
            public string profile_picture { get; set; }
        }

        public class Post
        {
            public int ID { get; set; }
            public string post_type { get; set; }
            public string post_title { get; set; }
            public string post_content { get; set; }
            public string post_date { get; set; }
            public string image { get; set; }
            public string GUID { get; set; }
            public string category { get; set; }
            public string group { get; set; }
        }

        public class Message
        {
            public string Name { get; set; }
            public string Text { get; set; }
            public int User_id { get; set; }
            public string Picture { get; set; }
        }

        public class Event
        {
            public int ID { get; set; }
            public string title { get; set; }
            public string content { get; set; }
            public string start_date { get; set; }
            public List<int> attendees { get; set; } = new List<int>();
        }

        public class Group
        {
            public int ID { get; set; }
            public string name { get; set; }
            public List<int> members { get; set; } = new List<int>();
        }

        public class Comment
        {
            public int ID { get; set; }
            public int post { get; set; }
            public int author { get; set; }
            public string content { get; set; }
            public string date { get; set; }
        }

        public class Mail
        {
            public string to { get; set; }
            public string from { get; set; }
            public string subject { get; set; }
            public string text { get; set; }
        }

        class Token
        {
            public int UserId;
            public DateTime Expires;
        }

        public int TokenSeconds { get; set; } = 3600;
        public List<User> Users { get; set; } = new List<User>();
        public List<Post> Posts { get; set; } = new List<Post>();
        public List<Message> Messages { get; set; } = new List<Message>();
        public List<Event> Events { get; set; } = new List<Event>();
        public List<Group> Groups { get; set; } = new List<Group>();
        public List<Comment> Comments { get; set; } = new List<Comment>();
        public int PromoId { get; set; }
        public Dictionary<string, List<string>> Streams { get; set; } = new Dictionary<string, List<string>>();
        public List<Mail> Outbox { get; } = new List<Mail>();
        public Dictionary<string, byte[]> Uploads { get; } = new Dictionary<string, byte[]>();

        readonly Dictionary<string, Token> tokens = new Dictionary<string, Token>();
        readonly Dictionary<string, int> played = new Dictionary<string, int>();

        public static Station Load(string seedFile) =>
            JsonSerializer.Deserialize<Station>(File.ReadAllText(seedFile));

        public int NextId() =>
            new[] { 0 }.Concat(Users.Select(u => u.ID)).Concat(Posts.Select(p => p.ID)).Concat(Comments.Select(c => c.ID)).Max() + 1;

        public string IssueToken(User user)
        {
            var token = Convert.ToHexString(RandomNumberGenerator.GetBytes(24)).ToLowerInvariant();
            tokens[token] = new Token { UserId = user.ID, Expires = DateTime.UtcNow.AddSeconds(TokenSeconds) };
            return token;
        }

        /// <summary>The signed-in user, for a token that was issued and has not expired.</summary>
        public User UserForToken(string token)
        {
            lock (this)
            {
                if (token == null || !tokens.TryGetValue(token, out var t) || t.Expires < DateTime.UtcNow) return null;
                return Users.FirstOrDefault(u => u.ID == t.UserId);
            }
        }

        /// <summary>A new token for one the server issued, expired or not; the old one stops working.</summary>
        public string Refresh(string token)
        {
            if (token == null || !tokens.Remove(token, out var t)) return null;
            return IssueToken(Users.First(u => u.ID == t.UserId));
        }

        /// <summary>Lets every issued token run out, as time would.</summary>
        public void ExpireTokens()
        {
            lock (this) foreach (var t in tokens.Values) t.Expires = DateTime.UtcNow.AddSeconds(-1);
        }

        /// <summary>Forgets every issued token, as a server restart with new keys would.</summary>
        public void RevokeTokens()
        {
            lock (this) tokens.Clear();
        }

        /// <summary>Each listener that asks for the title hears the stream's next song.</summary>
        public string NextSong(string stream)
        {
            var songs = Streams[stream];
            played.TryGetValue(stream, out var n);
            played[stream] = n + 1;
            return songs[n % songs.Count];
        }

        public string Upload(IFormFile file)
        {
            using var memory = new MemoryStream();
            file.CopyTo(memory);
            // Names each upload by how many came before it, as upload1.jpg, whatever the file's
            // type, where WordPress keeps the sanitized original file name.
            var name = "upload" + (Uploads.Count + 1) + ".jpg";
            Uploads[name] = memory.ToArray();
            return name;
        }
    }
}
