using System;
using System.Collections.Generic;
using System.Text;
using System.Net.Http;
using System.Threading.Tasks;
using System.Net.Http.Headers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xamarin.Auth;
using PrilaTra.Repositories;
using System.Net;
using PrilaTra.Models;
using System.Linq;
namespace PrilaTra
{
    /// <summary>
    /// Implements IAPIRepository; because callers reach it through Instance, the token, user and
    /// retry counter below are shared by every request in the app.
    /// </summary>
    public class APIRepository : IAPIRepository
    {
        #region Properties
        /// <summary>
        /// Backing field for Instance, filled on the first access.
        /// </summary>
        private static APIRepository instance;
        /// <summary>
        /// Bearer token read when the helpers build their Authorization header; Login,
        /// RefreshToken, the re-login in CheckRefreshToken and the Token setter all overwrite it.
        /// </summary>
        private string token;
        /// <summary>
        /// Current user; Attending reads its ID, and RefreshToken writes the new token into it and
        /// saves it, so it must be set before those run.
        /// </summary>
        private User user;
        /// <summary>
        /// Number of token renewals in a row, shared by all requests; CheckRefreshToken raises it
        /// and gives up at 3, while the helpers and several public methods put it back to 0.
        /// </summary>
        private int numberOfTries;
        #endregion

        #region Constructor
        /// <summary>
        /// Singleton
        /// </summary>
        public static APIRepository Instance
        {
            get
            {
                // The first access creates the object and later accesses return that same object.
                if(instance == null)
                {
                    instance = new APIRepository();
                }
                return instance;
            }
        }

        /// <summary>
        /// Private, so the only instance is the one handed out by Instance.
        /// </summary>
        private APIRepository()
        {
            
        }
        #endregion

        #region Getters and Setters
        /// <summary>
        /// Whatever is set here is used as the bearer value by the next request.
        /// </summary>
        public string Token { get => token; set => token = value; }
        public User UserObject { get => user; set => user = value; }
        #endregion

        #region Public Methods
        /// <summary>
        /// PostRequest sends this destination without a bearer header and skips the token check, so
        /// no token is needed before calling it.
        /// </summary>
        public async Task<JObject> ForgotPassword(string email)
        {
            var formcontent = new List<KeyValuePair<string, string>>();
            formcontent.Add(new KeyValuePair<string, string>("user_email", email));
            var res = await PostRequest("wp/v2/gebruikers/forgot_password", new FormUrlEncodedContent(formcontent));
            return res;
        }

        /// <summary>
        /// Returns the promo key of the reply as a Post, or null when the reply or the key is
        /// missing; the error object has no promo key, so a failed request also gives null.
        /// </summary>
        public async Task<Post> GetPromo()
        {

            var response = await GetRequest("wp/v2/group/promo");

            if (response != null)
            {
                if (response["promo"] != null)
                {
                    return response["promo"].ToObject<Post>();
                }
            }

            return null;

        }

        /// <summary>
        /// Sends the given name, user_id and text as form fields; the id is passed as given, not
        /// taken from UserObject.
        /// </summary>
        public async Task<List<Message>> PostMessages(string name, string user_id, string text)
        {
            var description = "wp/v2/app/messages/new";
            var formcontent = new List<KeyValuePair<string, string>>();
            formcontent.Add(new KeyValuePair<string, string>("username", name));
            formcontent.Add(new KeyValuePair<string, string>("user_id", user_id));
            formcontent.Add(new KeyValuePair<string, string>("text", text));

            var response = await PostRequest(description, new FormUrlEncodedContent(formcontent));

            // On success the full message list is fetched again and returned. Otherwise, the
            // generic error object without a "code" key included, the result is null.
            if (response["code"]?.ToString() == "200")
            {
                // GetMessages has no try block, so a network or parse error there propagates out
                // of PostMessages.
                var messages = await GetMessages();
                return messages;
            }

            return null;
        }

        /// <summary>
        /// Posts offset 0 and numberpages 0 and reads the events array; a reply without an events
        /// key, such as the error object, gives null through the null-conditional.
        /// </summary>
        public async Task<List<Event>> GetAllEvents()
        {
            var destination = "wp/v2/events/get_all";

                var formcontent = new List<KeyValuePair<string, string>>();
                formcontent.Add(new KeyValuePair<string, string>("offset", "0"));
                formcontent.Add(new KeyValuePair<string, string>("numberpages", "0"));

                JObject jresult = await PostRequest(destination, new FormUrlEncodedContent(formcontent));
                // Put back to 0 after the request chain has finished, so the next call starts
                // counting renewals from zero.
                numberOfTries = 0;
                List<Event> events = jresult["events"]?.ToObject<List<Event>>();
                return events;
        }

        public async Task<List<Group>> GetAllGroups()
        {
            var destination = "wp/v2/group";
            JObject jresult = await GetRequest(destination);
            numberOfTries = 0;
            // The null-conditional turns a missing groups key into a null list instead of an
            // exception.
            List<Group> groups = jresult["groups"]?.ToObject<List<Group>>();
            return groups;
        }
        
        public async Task<List<Comment>> GetCommentByPostID(int postId)
        {
            var destination = "wp/v2/group/posts/comments/get_all";

            var formcontent = new List<KeyValuePair<string, string>>();
            // The id is sent as decimal text, e.g. 42 becomes "42".
            formcontent.Add(new KeyValuePair<string, string>("post_id", "" + postId));

            JObject jresult = await PostRequest(destination, new FormUrlEncodedContent(formcontent));
            numberOfTries = 0;
            List<Comment> comments = jresult["comments"]?.ToObject<List<Comment>>();
            return comments;
        }

        /// <summary>
        /// This Method is used to return the members by their group id
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public async Task<List<User>> GetMembersByGroupId(int groupId)
        {
            // The group id is part of the path, e.g. 5 gives wp/v2/group/5/members.
            var destination = "wp/v2/group/" + groupId + "/members";
            JObject jresult = await GetRequest(destination);
            numberOfTries = 0;
            // Members are read from the users key; without it the result is null.
            List<User> members = jresult["users"]?.ToObject<List<User>>();
            return members;
        }

        /// <summary>
        /// This Method is used to return the forum as a list
        /// </summary>
        /// <returns></returns>
        public async Task<List<Post>> GetPostByCatagorieForum()
        {
            // Asks for posts of type forum from offset 0; a reply without a posts key gives null.
            var destination = "wp/v2/group/posts";

            var formcontent = new List<KeyValuePair<string, string>>();
            formcontent.Add(new KeyValuePair<string, string>("offset", "0"));
            formcontent.Add(new KeyValuePair<string, string>("post_type", "forum"));
            formcontent.Add(new KeyValuePair<string, string>("numberposts", "-1"));
            
            JObject jresult = await PostRequest(destination, new FormUrlEncodedContent(formcontent));
            List<Post> posts = jresult["posts"]?.ToObject<List<Post>>();
            numberOfTries = 0;
            return posts;
        }

        /// <summary>
        /// Does its own POST instead of going through PostRequest, so no bearer header is sent, no
        /// token renewal happens and any exception results in null.
        /// </summary>
        public async Task<List<Post>> GetPostByCatagorieNews(int userId)
        {

            // Runs before the client is created, as in the other request methods that call it.
            CertPinning.SetUp();
    
            using (HttpClient client = new HttpClient())
            {
                var destination = "wp/v2/group/posts";

                var formcontent = new List<KeyValuePair<string, string>>();
                formcontent.Add(new KeyValuePair<string, string>("offset", "0"));
                formcontent.Add(new KeyValuePair<string, string>("post_type", "nieuws"));
                formcontent.Add(new KeyValuePair<string, string>("numberposts", "-1"));
                var content = new FormUrlEncodedContent(formcontent);

                try
                {
                    // Destinations have no leading slash, so the base URL has to supply the
                    // separator before the path.
                    Uri req = new Uri(string.Format("{0}{1}", GenericConstants.API_URL, destination));
                    HttpResponseMessage response = await client.PostAsync(req, content);

                    var result = await response.Content.ReadAsStringAsync();
                    JObject jresult = JObject.Parse(result);

                    // Without a posts key the indexer gives null and ToObject throws, which the
                    // catch turns into a null result.
                    List<Post> posts = jresult["posts"].ToObject<List<Post>>();
                    return posts;
                }
                catch (Exception e)
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Plain GET without bearer header or token check; unlike the helpers, network or parse
        /// errors are not caught here.
        /// </summary>
        public async Task<List<Message>> GetMessages()
        {
            var destination = "wp/v2/app/messages";

            var clientURI = string.Format("{0}{1}", GenericConstants.API_URL, destination);
            using var client = new HttpClient();
            HttpResponseMessage response = await client.GetAsync(clientURI);
            var result = await response.Content.ReadAsStringAsync();
            JObject jresult = JObject.Parse(result);

            if (jresult != null)
            {
                if (jresult["messages"] != null)
                {
                    List<Message> messages = jresult["messages"].ToObject<List<Message>>();
                    // Reverses in place, so a reply of [a, b, c] is returned as [c, b, a].
                    messages.Reverse();
                    return messages;
                }
            }
            // An empty list rather than null when the messages key is missing.
            return new List<Message>();
        }

        /// <summary>
        /// This method is used to return a post by its id, this returns a post object
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<Post> GetPostById(int id)
        {

            // The id becomes the last path segment, e.g. 7 gives wp/v2/group/posts/7; the whole
            // reply object is converted to a Post and a conversion exception gives null.
            var destination = "wp/v2/group/posts/" + id;
            var response = await GetRequest(destination);
            try
            {
                Post post = response.ToObject<Post>();
                return post;
            }
            catch
            {
                return null;
            }
        }

        public async Task getADFromAPI()
        {
            // The ad is the promo post.
            await GetPromo();
        }

        public async Task SearchMembers()
        {
            await GetMembersByGroupId(0);
        }

        public async Task GetSelectedEvent(int eventId)
        {
            (await GetAllEvents())?.Find(e => e.ID == eventId);
        }

        /// <summary>
        /// Returns the reply as is, which is the error object when the request fails.
        /// </summary>
        public async Task<JObject> GetUser(int id)
        {
            var destination = "wp/v2/group/members/" + id;
            var response = await GetRequest(destination);
            return response;
        }

        /// <summary>
        /// The parameter shadows the token field; it is only sent as notif_token, while PostRequest
        /// still takes the bearer value from the field.
        /// </summary>
        public async Task<JObject> PostNotificationsToken(string token)
        {
            var destination = "wp/v2/gebruikers/notificatons_token";
            var formcontent = new List<KeyValuePair<string, string>>();
            formcontent.Add(new KeyValuePair<string, string>("notif_token", token));
            JObject jresult = await PostRequest(destination, new FormUrlEncodedContent(formcontent));
            return jresult;
        }

        public async Task<bool> Attending(int eventId, bool adding)
        {

            // The adding flag chooses between the add and remove endpoints. The user id comes from
            // the stored user, so UserObject must be set first. A response without a "success" key,
            // such as the generic error object, gives false.
            var destination = adding ? "wp/v2/events/attendee/add" : "wp/v2/events/attendee/remove";
            var formcontent = new List<KeyValuePair<string, string>>();
            formcontent.Add(new KeyValuePair<string, string>("event_id", "" + eventId));
            // user.ID is read before any request is made, so a null user throws here.
            formcontent.Add(new KeyValuePair<string, string>("user_id", "" + user.ID));
            JObject jresult = await PostRequest(destination, new FormUrlEncodedContent(formcontent));
            // The nullable cast turns a missing success key into null instead of throwing, and
            // only an explicit true passes the comparison.
            return (bool?)jresult["success"] == true;
        }

        /// <summary>
        /// LOGIN
        /// </summary>
        /// <param name="user"> Username</param>
        /// <param name="password">Password</param>
        /// <returns></returns>
        public async Task<JObject> Login(string user, string password)
        {

            var formcontent = new List<KeyValuePair<string, string>>();
            formcontent.Add(new KeyValuePair<string, string>("username", user));
            formcontent.Add(new KeyValuePair<string, string>("password", password));

            // PostRequest returns this reply without calling CheckRefreshToken, so a rejected
            // login cannot start a renewal, and a Login made from inside CheckRefreshToken does
            // not recurse.
            JObject  res = await PostRequest("jwt-auth/v1/token", new FormUrlEncodedContent(formcontent));

            if (res != null)
            {
                if (res["token"] != null)
                {
                    // The token is stored before GetUserByEmail, because that call goes through
                    // PostRequest and needs the bearer header.
                    token = res["token"].Value<string>();
                    //get user from response
                    JObject Response = await GetUserByEmail(res["user_email"].Value<string>());

                    // The lookup result is attached under a new user key, which CheckRefreshToken
                    // reads back after a re-login; JObject.Add throws if the reply already has a
                    // user key.
                    res.Add("user", Response.Value<JObject>());
                }
            }

            // A reply without a token key, such as the server's rejection or the error object, is
            // returned unchanged, so callers have to check for token themselves.
            return res;
        }

        /// <summary>
        /// Own POST without bearer header or token check; any exception, including a body that is
        /// not a JSON object, gives null.
        /// </summary>
        public async Task<JObject> Register(string password, string email, string firstname, string lastname)
        {
            CertPinning.SetUp();

            using (HttpClient client = new HttpClient())
            {
                var formcontent = new List<KeyValuePair<string, string>>();
                formcontent.Add(new KeyValuePair<string, string>("email", email));
                formcontent.Add(new KeyValuePair<string, string>("password", password));
                formcontent.Add(new KeyValuePair<string, string>("lastname", lastname));
                formcontent.Add(new KeyValuePair<string, string>("firstname", firstname));    
                var content = new FormUrlEncodedContent(formcontent);
                try
                {
                    var destination = "wp/v2/register";
                    Uri req = new Uri(string.Format("{0}{1}", GenericConstants.API_URL, destination));
                    HttpResponseMessage response = await client.PostAsync(req, content);

                    var result = await response.Content.ReadAsStringAsync();
                    JObject Jresult = JObject.Parse(result);
                    return Jresult;
                }
                catch (Exception e)
                {
                    return null;
                }
            }
        }

        public async Task<JObject> GetUserByEmail(string email)
        {
            var destination = "wp/v2/gebruiker/get";
            var formcontent = new List<KeyValuePair<string, string>>();
            formcontent.Add(new KeyValuePair<string, string>("email", email));
         

            // Goes through PostRequest with the bearer header, so the token must already be
            // stored, as Login does before calling this.
            var res = await PostRequest(destination, new FormUrlEncodedContent(formcontent));
            return res;
        }

        public async Task<bool> SendAPIEmail(string from, string to, string subject, string text)
        {
            try
            { 
                var destination = "wp/v2/email";
                var formcontent = new List<KeyValuePair<string, string>>();
                formcontent.Add(new KeyValuePair<string, string>("to", to));
                formcontent.Add(new KeyValuePair<string, string>("from", from));
                formcontent.Add(new KeyValuePair<string, string>("subject", subject));
                formcontent.Add(new KeyValuePair<string, string>("text", text));


                JObject jresult = await PostRequest(destination, new FormUrlEncodedContent(formcontent));


                // An empty object gives false through HasValues. The error object has values but
                // no success key, so the bool cast of null throws and the catch gives false.
                if (jresult.HasValues && (bool)jresult["success"])
                    return true;
                return false;
            }
            catch(Exception e)
            {
                Console.WriteLine("SendAPIEmail exception: " + e.Message);
                return false;
            }
        }

        public async Task<JObject> PostANewPost(int groupId, string content, string title, string category, byte[] image)
        {
            // Newlines become <br/> tags before sending; a null content throws here before any
            // request is made.
            content = content.Replace("\n", "<br/>");
            var destination = "wp/v2/group/posts/create";

            MultipartFormDataContent contentToPost = new MultipartFormDataContent();
            //Ad the content as object
            StringContent sc_groupId = new StringContent("" + groupId, Encoding.UTF8);
            StringContent sc_title = new StringContent(title, Encoding.UTF8);
            StringContent sc_category = new StringContent(category, Encoding.UTF8);
            StringContent sc_content = new StringContent(content, Encoding.UTF8);

            contentToPost.Add(sc_groupId, "groups");
            contentToPost.Add(sc_title, "title");
            contentToPost.Add(sc_category, "category[]");
            contentToPost.Add(sc_content, "content");

            //If an image is choosen add to post
            if (image != null && image.Length != 0)
            {
                ByteArrayContent baContent = new ByteArrayContent(image);
                // The image part is named file.png whatever bytes it holds.
                contentToPost.Add(baContent, "file", "file.png");
            }
                // Uses the multipart helper, which always sends the bearer header and runs the
                // token check on the reply.
                JObject res = await PostWithAttachment(destination, contentToPost);

            
            Console.WriteLine(res);
            return res;
        }

        public async Task<JObject> PostComment(int postId, string msg, int userId, DateTime date)
        {
            // Sends the post id, text and author id as form fields; the author is the userId
            // passed in, not UserObject.
            var destination = "wp/v2/group/posts/comments/create";
            
             var formcontent = new List<KeyValuePair<string, string>>();
                formcontent.Add(new KeyValuePair<string, string>("post", "" + postId));
                formcontent.Add(new KeyValuePair<string, string>("content", msg));
                formcontent.Add(new KeyValuePair<string, string>("author", "" + userId));

                JObject jresult = await PostRequest(destination, new FormUrlEncodedContent(formcontent));
                return jresult;
            
        }

        /// <summary>
        /// Fetches a new token with the current one passed both in the query string and as bearer
        /// header. It uses a bare HttpClient rather than a helper, so CheckRefreshToken calling it
        /// cannot trigger another renewal. It gives true only when the reply carries a token key.
        /// </summary>
        public async Task<bool> RefreshToken()
        {
            var destination = "refreshtoken?token=" + token;

            CertPinning.SetUp();

            using (HttpClient client = new HttpClient())
            {

                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);

                // Forty seconds before HttpClient cancels; the cancellation is caught below and
                // gives false.
                client.Timeout = System.TimeSpan.FromSeconds(40);

                try
                {

                    var req = new Uri(string.Format("{0}{1}", GenericConstants.API_URL, destination));

                    HttpResponseMessage response = await client.GetAsync(req);

                    var result = await response.Content.ReadAsStringAsync();

                    // DeserializeObject returns a JToken; a body that is a JSON array fails the
                    // cast, and that exception is caught.
                    JObject jsonclass = (JObject)JsonConvert.DeserializeObject(result);

                    if (jsonclass["token"] != null)
                    {
                        token = jsonclass["token"].Value<string>();
                        // If user is null this throws after the field already holds the new token,
                        // and the catch gives false.
                        user.token = token;

                        // Saves the user with the new token through UserRepository before
                        // reporting success.
                        UserRepository.Instance.SaveSecureUser(user);


                        return true;
                    }

                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    return false;
                }

              
                    // Reached when the reply parsed but had no token key.
                    return false;
               
            }
        }

        public async Task<JObject> RemovePicture(User user)
        {

            // Posts an empty multipart body to the profile picture endpoint through the multipart
            // helper.
            var destination = "wp/v2/gebruikers/updateProfilePicture";
            MultipartFormDataContent contentToPost = new MultipartFormDataContent();

            var res = await PostWithAttachment(destination, contentToPost);

            return res;
        }

        public async Task<JObject> UpdateProfile(User user, byte[] image)
        {
            // Builds one multipart body with the user id and one part per entry in
            // GenericConstants.ListOfUserFields, each named after its field.
            var destination = "wp/v2/gebruikers/updateUserProfile";

            //create content to post to api
            MultipartFormDataContent contentToPost = new MultipartFormDataContent();

            //Ad the content as object
            StringContent sc_id = new StringContent(user.ID.ToString(), Encoding.UTF8);

            contentToPost.Add(sc_id, "id");

            foreach(UserField userField in GenericConstants.ListOfUserFields)
            {
                // Field types without a case below leave this null, and that field is left out of
                // the body.
                StringContent sc_userField = null;
                switch (userField.userFieldType)
                {
                    case UserFieldType.TextBox:
                    case UserFieldType.PullDown:
                    case UserFieldType.Label:
                        // A missing value is sent as an empty string, so every text, pull-down and
                        // label field is still part of the body.
                        string text = user.GetValueForField(userField.userFieldName) != null ? user.GetValueForField(userField.userFieldName) : "";
                        sc_userField = new StringContent(text, Encoding.UTF8);
                        break;
                    case UserFieldType.Switch:
                        // Only the exact value "yes" becomes "true"; any other value, null
                        // included, is sent as "false".
                        string isOn = user.GetValueForField(userField.userFieldName) == "yes" ? "true" : "false";                     
                        sc_userField = new StringContent(isOn, Encoding.UTF8);
                        break;
                }

                if (sc_userField != null)
                {
                    contentToPost.Add(sc_userField, userField.userFieldName.ToString());
                }
            }
            
            if (image != null && image.Length != 0)
            {
                ByteArrayContent baContent = new ByteArrayContent(image);
                contentToPost.Add(baContent, "file", "file.png");
            }

            var res = await PostWithAttachment(destination, contentToPost);
      
            Console.WriteLine(res);
            return res;
        }

        public async Task<JObject> UpdatePassword(string email, string oldPassword, string newPassword)
        {
            // Only old_password and new_password are posted; PostRequest adds the bearer header.
            var destination = "wp/v2/gebruikers/resetPassword";

            var formcontent = new List<KeyValuePair<string, string>>();
            formcontent.Add(new KeyValuePair<string, string>("old_password", oldPassword));
            formcontent.Add(new KeyValuePair<string, string>("new_password", newPassword));
 

            JObject res = await PostRequest(destination, new FormUrlEncodedContent(formcontent));

            return res;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// This method is used to Check if the passed through jsonresult contains a response that indicates that the token needs to be refreshed.
        /// </summary>
        /// <param name="responseFull"></param>
        /// <returns></returns>
        private async Task<int> CheckRefreshToken (JObject responseFull)
        {
            // Returns 0 when no renewal is needed, 1 when a new token is in place and the caller
            // should resend, and 2 when the caller should give up and return the error object.
            if (responseFull != null && responseFull.ToString() != "")
            {
                // Either a status_code of 401 or 500, or a code of jwt_auth_invalid_token, counts
                // as an expired token, e.g. {"status_code":"401"} starts a renewal.
                if (
                    (
                        (responseFull["status_code"] != null && (responseFull["status_code"].Value<string>() == "401" || responseFull["status_code"].Value<string>() == "500"))
                        ||
                        (responseFull["code"] != null && responseFull["code"].Value<string>() == "jwt_auth_invalid_token")
                    )
                   )
                {
                    // After three renewals in a row that were answered with another renewal
                    // request, the request gives up with status 2.
                    if (numberOfTries >= 3)
                    {
                        numberOfTries = 0;
                        return 2;
                    }

                    // The refresh endpoint is tried first; the stored credentials are only used
                    // when it fails.
                    var refresh = await RefreshToken();
                    // The counter grows on every renewal attempt and is checked above, so a resend
                    // on status 1 ends after three renewals. PostRequest, PostWithAttachment,
                    // GetRequest and DeleteRequest set it back to 0 once their resend has
                    // returned, as some public methods do after their call.
                    numberOfTries = numberOfTries + 1;
                    if (refresh)
                    { 
                        return 1;
                    }
                    else
                    {
                        // Needs UserObject with Password and user_email; if it is null this
                        // throws, which PostRequest and PostWithAttachment catch, while GetRequest
                        // and DeleteRequest let it pass to their caller.
                        var password = UserObject.Password;
                        // Login posts to the token destination, which PostRequest sends without
                        // the token check, so this call cannot lead back into CheckRefreshToken.
                        var res = await Login(UserObject.user_email, password);
                        // PostRequest always returns an object, and the error object has no token
                        // key, so a failed login falls through to status 2.
                        if (res["token"] != null)
                        {
                            Token = (string)res["token"];

                            // Replaces the shared user with the record Login attached under user,
                            // then sets the new token and the password on it before saving it
                            // through UserRepository.
                            Instance.UserObject = JsonConvert.DeserializeObject<User>(res["user"].ToString());

                            Instance.UserObject.token = Token;
                            Instance.UserObject.Password = password;
                            UserRepository.Instance.SaveSecureUser(Instance.UserObject);

                            return 1;
                        }
                        // Reset before giving up, so the next request starts with a fresh count.
                        numberOfTries = 0;
                        return 2;
                    }
                }
            }
            return 0;
        }
        /// <summary>
        /// Form POST helper with a 120-second timeout; the token and forgot-password destinations
        /// go without a bearer header and skip the token check, since they serve when no valid
        /// token exists.
        /// </summary>
        public async Task<JObject> PostRequest(string destination, FormUrlEncodedContent formdata)
        {
            CertPinning.SetUp();

            using (HttpClient client = new HttpClient())
            {
                client.Timeout = System.TimeSpan.FromSeconds(120);
                // The same two destinations are tested again before the token check, so both lists
                // must be changed together.
                if(destination != "jwt-auth/v1/token" && destination != "wp/v2/gebruikers/forgot_password")
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);

                try
                {
                    Uri req = new Uri(string.Format("{0}{1}", GenericConstants.API_URL, destination));
                    HttpResponseMessage response = await client.PostAsync(req, formdata);

                    var result = await response.Content.ReadAsStringAsync();

                    // JObject.Parse throws on a body that is not a JSON object, such as an HTML
                    // page, and the catch turns that into the error object.
                    JObject responseFull = JObject.Parse(result);


                    if (destination != "jwt-auth/v1/token" && destination != "wp/v2/gebruikers/forgot_password")
                    {
                        var status = await CheckRefreshToken(responseFull);
                        switch (status){
                            case 0:
                                return responseFull;
                            case 1:
                                // Resends the same form content and checks the new reply again. If
                                // every reply signals expiry: tries 0 to 1, 1 to 2 and 2 to 3
                                // resend, the fourth reply sees 3, resets to 0 and returns 2, so
                                // four requests and three renewals end in the error object.
                                responseFull = await PostRequest(destination, formdata);
                                // The reset runs only after the whole resend chain has returned,
                                // and each outer level repeats it on the way back.
                                numberOfTries = 0;
                                return responseFull;
                            case 2:
                                // Same error object as the catch below, so callers see one shape
                                // for give-up and exception.
                                JObject Res = new JObject();
                                Res.Add("ErrorCode", "Onbekend");
                                Res.Add("Message", "Er is een onbekende fout opgetreden, probeer het nogmaals");
                                return Res;
                        }
                       
                    }
                   

                    // Only the token and forgot-password destinations get here, as the switch
                    // covers each value CheckRefreshToken returns.
                    return responseFull;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    JObject Response = new JObject();
                    Response.Add("ErrorCode", "Onbekend");
                    Response.Add("Message", "Er is een onbekende fout opgetreden, probeer het nogmaals");
                    return Response;
                }
            }
        }

        /// <summary>
        /// Multipart POST helper that always sends the bearer header and waits up to 1000 seconds.
        /// </summary>
        public async Task<JObject> PostWithAttachment(string destination, MultipartFormDataContent content)
        {
            CertPinning.SetUp();

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);

                client.Timeout = System.TimeSpan.FromSeconds(1000);
                try
                {
                    Uri req = new Uri(string.Format("{0}{1}", GenericConstants.API_URL, destination));
                    var responseFromServer = await client.PostAsync(req, content);

                    // Throws on any non-2xx status before the body is read, so an HTTP 401 ends in
                    // the catch; only a 2xx reply whose JSON carries the expiry markers leads to a
                    // renewal here.
                    responseFromServer.EnsureSuccessStatusCode();

                    string responseString = await responseFromServer.Content.ReadAsStringAsync();

                    JObject responseFull = JObject.Parse(responseString);

                    var status = await CheckRefreshToken(responseFull);
                    switch (status)
                    {
                        case 0:
                            return responseFull;
                        case 1:
                            // Resends the same multipart content, bounded by the counter in the
                            // same way as in PostRequest.
                            responseFull = await PostWithAttachment(destination, content);
                            numberOfTries = 0;
                            return responseFull;
                        case 2:
                            JObject Res = new JObject();
                            Res.Add("ErrorCode", "Onbekend");
                            Res.Add("Message", "Er is een onbekende fout opgetreden, probeer het nogmaals");
                            return Res;
                    }

                    return responseFull;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    JObject Response = new JObject();
                    Response.Add("ErrorCode", "Onbekend");
                    Response.Add("Message", "Er is een onbekende fout opgetreden, probeer het nogmaals");
                    return Response;
                }
            }
        }

        /// <summary>
        /// DELETE helper with bearer and JSON Accept headers and a 40-second timeout; its renewal
        /// and resend logic matches GetRequest.
        /// </summary>
        public async Task<JObject> DeleteRequest(string destination)
        {
            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Authorization", "bearer " + token);
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                client.Timeout = System.TimeSpan.FromSeconds(40);

                try
                {
                    Uri req = new Uri(string.Format("{0}{1}", GenericConstants.API_URL, destination));
                    HttpResponseMessage response = await client.DeleteAsync(req);

                    var result = await response.Content.ReadAsStringAsync();


                    // Malformed JSON raises a JsonException subtype, handled by the last catch
                    // with its own reading-error message.
                    JObject finalResponse = JsonConvert.DeserializeObject<JObject>(result);

                    var status = await CheckRefreshToken(finalResponse);
                    switch (status)
                    {
                        case 0:
                            return finalResponse;
                        case 1:
                            finalResponse = await DeleteRequest(destination);
                            numberOfTries = 0;
                            return finalResponse;
                        case 2:
                            JObject Res = new JObject();
                            Res.Add("ErrorCode", "Onbekend");
                            Res.Add("Message", "Er is een onbekende fout opgetreden, probeer het nogmaals");
                            return Res;
                    }

                    return finalResponse;

                }
                catch (Exception exception) when (exception is HttpRequestException || exception is OperationCanceledException)
                {
                    Console.WriteLine(exception);
                    JObject Res = new JObject();
                    Res.Add("ErrorCode", "Onbekend");
                    Res.Add("Message", "Er is een onbekende fout opgetreden, probeer het nogmaals");
                    return Res;
                }
                catch (JsonException exception)
                {
                    Console.WriteLine(exception);
                    JObject Res = new JObject();
                    Res.Add("ErrorCode", "Onbekend");
                    Res.Add("Message", "Er is een fout opgetreden bij het lezen van de server response, probeer het nogmaals");
                    return Res;
                }
            }

        }

        /// <summary>
        /// GET helper behind most read methods; it keeps the Accept header and 40-second timeout of
        /// DeleteRequest and resends itself on status 1.
        /// </summary>
        public async Task<JObject> GetRequest(string destination)
        {
            CertPinning.SetUp();

            using(HttpClient client = new HttpClient()){
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                client.Timeout = System.TimeSpan.FromSeconds(40);

                try
                {

                    Uri req = new Uri(string.Format("{0}{1}", GenericConstants.API_URL, destination));
                    HttpResponseMessage response = await client.GetAsync(req);

                    var result = await response.Content.ReadAsStringAsync();


                    JObject finalResponse = JsonConvert.DeserializeObject<JObject>(result);

                    var status = await CheckRefreshToken(finalResponse);
                    switch (status)
                    {
                        case 0:
                            return finalResponse;
                        case 1:
                            // Each resend passes through CheckRefreshToken again, so the chain
                            // stops once the counter reaches 3, as traced in PostRequest.
                            finalResponse = await GetRequest(destination);
                            numberOfTries = 0;
                            return finalResponse;
                        case 2:
                            JObject Res = new JObject();
                            Res.Add("ErrorCode", "Onbekend");
                            Res.Add("Message", "Er is een onbekende fout opgetreden, probeer het nogmaals");
                            return Res;
                    }

                    return finalResponse;

                }
                catch (Exception exception) when (exception is HttpRequestException || exception is OperationCanceledException)
                {
                    Console.WriteLine(exception);
                    JObject Res = new JObject();
                    Res.Add("ErrorCode", "Onbekend");
                    Res.Add("Message", "Er is een onbekende fout opgetreden, probeer het nogmaals");
                    return Res;
                }
                catch (JsonException exception)
                {
                    Console.WriteLine(exception);
                    JObject Res = new JObject();
                    Res.Add("ErrorCode", "Onbekend");
                    Res.Add("Message", "Er is een fout opgetreden bij het lezen van de server response, probeer het nogmaals");
                    return Res;
                }
            }

        }

        /// <summary>
        /// Deserializes a JSON array straight into List&lt;T&gt;. An object body, such as an expiry
        /// reply, raises JsonSerializationException, and only that path runs the token check.
        /// There, status 0 gives null, 1 resends while numberOfTries is below 3, and 2 gives an
        /// empty list. Other failures give null, and this method never resets the counter itself.
        /// </summary>
        public async Task<List<T>> GetRequestWithArrayReturn<T> (string destination)
        {
            CertPinning.SetUp();

            var result = "";

            using (HttpClient client = new HttpClient())
            {
                client.DefaultRequestHeaders.Add("Authorization", "Bearer " + token);
                client.DefaultRequestHeaders.Add("Accept", "application/json");
                client.Timeout = System.TimeSpan.FromSeconds(40);

                try
                {
                    Uri req = new Uri(string.Format("{0}{1}", GenericConstants.API_URL, destination));
                    HttpResponseMessage response = await client.GetAsync(req);

                    result = await response.Content.ReadAsStringAsync();

                    List<T> genericList = JsonConvert.DeserializeObject<List<T>>(result);

                    // The raw body is logged only after a successful conversion.
                    Console.WriteLine(result);

                    return genericList;
                }
                catch (HttpRequestException exception)
                {
                    Console.WriteLine(exception);
                    return null;

                }
                catch (JsonSerializationException exception)
                {

                    Console.WriteLine(exception);
                    // With an empty body there is nothing to inspect, so null is returned at once.
                    if(result != "")
                    { 

                        JObject finalResponse = JsonConvert.DeserializeObject<JObject>(result);

                        var status = await CheckRefreshToken(finalResponse);
                        switch (status)
                        {
                            case 0:
                                return null;
                            case 1:
                                // CheckRefreshToken has already raised the counter, so at most two
                                // resends happen: tries 0 to 1 and 1 to 2 resend, and 2 to 3 gives
                                // null while leaving the counter at 3, which makes the next expiry
                                // anywhere give up at once.
                                if (numberOfTries < 3)
                                {
                                    var Response = await GetRequestWithArrayReturn<T>(destination);
                                    return Response;
                                } else
                                {
                                    return null;
                                }
                            case 2:
                                // An empty list rather than null marks the give-up case.
                                return new List<T>();
                        }
                    
                        Console.WriteLine(finalResponse);
                    }
                    return null;
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    return null;
                }
            }

        }
        #endregion
    }
}
