/*
 * Contract for the app's remote API: login and token refresh, posts, comments, groups, members,
 * events, profile and password updates, and push-token registration. Every call is asynchronous.
 * Members returning JObject hand back raw JSON for the caller to read, while the others return
 * typed models or a bare Task. Token and UserObject are the state an implementation exposes across
 * calls.
 */
using PrilaTra.Models;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrilaTra
{
    public interface IAPIRepository
    {
        string Token
        {
            get; set;
        }

        User UserObject
        {
            get;set;
        }

        Task<JObject> Login(string user, string password);

        Task<bool> RefreshToken();

        Task<List<Post>> GetPostByCatagorieNews(int groupId);

        Task<Post> GetPostById(int id);

        Task<List<Post>> GetPostByCatagorieForum();

        Task<JObject> PostANewPost(int groupId, string content, string title, string category, byte[] image);

        Task getADFromAPI();

        Task<JObject> UpdateProfile(User user, byte[] image);

        Task<JObject> RemovePicture(User user);

        Task<JObject> ForgotPassword(string email);

        Task<JObject> GetUser(int id);

        Task<JObject> UpdatePassword(string email, string oldPassword, string newPassword);

        Task<List<User>> GetMembersByGroupId(int groupId);

        Task<List<Group>> GetAllGroups();

        Task SearchMembers();

        Task<List<Comment>> GetCommentByPostID(int postId);

        Task<JObject> PostComment(int postId, string msg, int userId, DateTime date);

        Task<List<Event>> GetAllEvents();

        Task GetSelectedEvent(int eventId);

        Task<bool> Attending(int eventId, bool adding);

        Task<JObject> PostNotificationsToken(string token);
        Task<Post> GetPromo();
    }
}
