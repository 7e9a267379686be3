/*
 * Calls the APIRepository singleton directly against the test server and checks the server's
 * shared State after each call. Both tests first sign in through the phone UI and then copy the
 * stored user into the repository's UserObject. The first test runs the event, group, forum, post,
 * promo, push token, email, password and picture calls. The second test changes token lifetimes
 * and user data in State to drive the repository's renewal path: a plain refresh, then a fresh
 * login, then the failure value each call returns.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;
using PrilaTra.Repositories;
using Xunit;

namespace PrilaTra.Tests
{
    /// <summary>The API calls no screen of this app makes, and the token renewal they rest on.</summary>
    public class ApiTests
    {
        /// <summary>
        /// Expression-bodied, so each use reads the one shared instance. Its Token and UserObject
        /// carry over between calls, and the Harness constructor clears them.
        /// </summary>
        static APIRepository Api => APIRepository.Instance;

        [Fact]
        public async Task CallsWithoutAScreenWorkOnTheServersData()
        {
            using var h = new Harness();
            h.SignIn();
            // Sign-in stores the user on the device. Copying that user into UserObject gives the
            // repository user 1, whom Attending then adds to and removes from the attendee list.
            Api.UserObject = UserRepository.Instance.getUser();
            var state = h.Server.State;

            var events = await Api.GetAllEvents();
            Assert.Equal(new[] { 201, 202 }, events.Select(e => e.ID));
            Assert.True(await Api.Attending(202, true));
            Assert.Contains(1, state.Events.Single(e => e.ID == 202).attendees);
            Assert.True(await Api.Attending(202, false));
            Assert.Empty(state.Events.Single(e => e.ID == 202).attendees);

            Assert.Equal(new[] { "Vrijwilligers", "Presentatoren" }, (await Api.GetAllGroups()).Select(g => g.name));
            Assert.Equal(new[] { "Els" }, (await Api.GetMembersByGroupId(2)).Select(u => u.first_name));

            var forum = await Api.GetPostByCatagorieForum();
            Assert.Equal("Wie luistert er mee?", forum.Single().post_title);
            Assert.Equal("De ochtendshow natuurlijk!", (await Api.GetCommentByPostID(103)).Single().content);
            var comment = await Api.PostComment(103, "Ik ook", 1, DateTime.Now);
            Assert.Equal("Ik ook", (string)comment["content"]);
            Assert.Equal(2, (await Api.GetCommentByPostID(103)).Count);

            // The newline in the content comes back as <br/>. The image bytes are stored under the
            // last segment of the post's image path.
            var created = await Api.PostANewPost(1, "Regel een\nRegel twee", "Nieuw", "algemeen", new byte[] { 1, 2, 3 });
            var post = await Api.GetPostById((int)created["ID"]);
            Assert.Equal("Regel een<br/>Regel twee", post.post_content);
            Assert.Equal(new byte[] { 1, 2, 3 }, state.Uploads[post.image.Split('/').Last()]);

            Assert.Equal("Word donateur", (await Api.GetPromo()).post_title);
            Assert.True((bool)(await Api.PostNotificationsToken("push-123"))["success"]);
            Assert.Equal("push-123", state.Users.Single(u => u.ID == 1).notif_token);
            Assert.True(await Api.SendAPIEmail("jan@voorbeeld.nl", "studio@voorbeeld.nl", "Verzoek", "Graag Radar Love"));
            Assert.Equal("Verzoek", state.Outbox.Single().subject);

            // A wrong current password gives success false and leaves the password unchanged, so
            // the next call with the right one still succeeds.
            Assert.False((bool)(await Api.UpdatePassword("jan@voorbeeld.nl", "fout", "nieuw123"))["success"]);
            Assert.True((bool)(await Api.UpdatePassword("jan@voorbeeld.nl", "geheim123", "nieuw123"))["success"]);
            state.Users.Single(u => u.ID == 1).picture = "foto.jpg";
            Assert.True((bool)(await Api.RemovePicture(Api.UserObject))["success"]);
            Assert.Null(state.Users.Single(u => u.ID == 1).picture);
        }

        [Fact]
        public async Task ExpiredTokenIsRenewedOrSignedInAgainElseUnknownError()
        {
            using var h = new Harness();
            h.SignIn();
            Api.UserObject = UserRepository.Instance.getUser();
            var first = Api.Token;

            // An expired token is refreshed and the request sent again.
            h.Server.State.ExpireTokens();
            Assert.Equal(2, (await Api.GetAllGroups()).Count);
            Assert.NotEqual(first, Api.Token);
            // The renewed token is also written back to the stored user.
            Assert.Equal(Api.Token, UserRepository.Instance.getUser().token);

            // A refused refresh falls back to a new login with the stored password.
            h.Server.State.RevokeTokens();
            Assert.Equal("Wie luistert er mee?", (await Api.GetPostByCatagorieForum()).Single().post_title);
            Assert.Equal("geheim123", Api.UserObject.Password);
            Assert.NotNull(h.Server.State.UserForToken(Api.Token));

            // A server that keeps asking for renewal although each refresh succeeds: the request gives up.
            h.Server.State.TokenSeconds = -1;
            h.Server.State.ExpireTokens();
            // Within fails the test if the call runs past 20 seconds, so the repository must stop
            // retrying on its own. The list call then returns null and the JObject call returns an
            // ErrorCode.
            Assert.Null(await Within(Api.GetAllGroups()));
            Assert.Equal("Onbekend", (string)(await Within(Api.PostNotificationsToken("push-123")))["ErrorCode"]);
            // Back to a 3600-second lifetime, so in the last steps only the failed login makes the
            // calls fail.
            h.Server.State.TokenSeconds = 3600;

            // When the login fails too, the caller gets the unknown error.
            h.Server.State.RevokeTokens();
            // Changing the password in State makes the fallback login with the stored password
            // fail.
            h.Server.State.Users.Single(u => u.ID == 1).password = "gewijzigd";
            var res = await Api.PostNotificationsToken("push-456");
            Assert.Equal("Onbekend", (string)res["ErrorCode"]);
            // The push token was never stored. Each call type then returns its own failure value:
            // null for lists, false for Attending, null for PostMessages.
            Assert.Null(h.Server.State.Users.Single(u => u.ID == 1).notif_token);
            Assert.Null(await Api.GetAllEvents());
            Assert.False(await Api.Attending(202, true));
            Assert.Null(await Api.PostMessages("Jan Jansen", "1", "Hallo"));
        }

        /// <summary>
        /// Races the call against a 20-second delay, and Assert.Same fails when the delay finishes
        /// first. The call is not cancelled; awaiting it again only unwraps its result or
        /// exception.
        /// </summary>
        static async Task<T> Within<T>(Task<T> call)
        {
            Assert.Same(call, await Task.WhenAny(call, Task.Delay(20000)));
            return await call;
        }
    }
}
