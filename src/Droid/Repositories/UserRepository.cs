/*
 * Keeps at most one signed-in user as a Xamarin.Auth Account under ServiceId. Its "user" property
 * holds the whole User as JSON, including token and Password. Context must hold an Android Context
 * before any call, because Store casts it and creates a fresh AccountStore each time it is read.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Newtonsoft.Json;
using PrilaTra.Models;
using Xamarin.Auth;

namespace PrilaTra.Repositories
{
    /// <summary>
    /// Keeps the signed-in user, with token and password, in Xamarin.Auth's AccountStore for its
    /// Context.
    /// </summary>
    public class UserRepository : IUserRepository
    {
        private static readonly string ServiceId = "PrilaTra";
        private static UserRepository instance;

        public static UserRepository Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UserRepository();
                }
                return instance;
            }
        }

        public object Context { get; set; }

        /// <summary>
        /// If Context holds anything that is not an Android Context, this cast throws
        /// InvalidCastException.
        /// </summary>
        private AccountStore Store => AccountStore.Create((Context)Context);

        public void deleteUser()
        {
            // The accounts are copied to a list first, so deleting does not run over the sequence
            // being enumerated.
            foreach (var account in Store.FindAccountsForService(ServiceId).ToList())
            {
                Store.Delete(account, ServiceId);
            }
        }

        public User getUser()
        {
            // Only the first account is read; SaveSecureUser keeps just one.
            var account = Store.FindAccountsForService(ServiceId).FirstOrDefault();
            if (account == null || !account.Properties.ContainsKey("user"))
            {
                // Null means no one is signed in, either because there is no account or because it
                // has no "user" property.
                return null;
            }
            return JsonConvert.DeserializeObject<User>(account.Properties["user"]);
        }

        public void SaveSecureUser(User u)
        {
            // One signed-in user at a time: the stored one is replaced.
            deleteUser();
            // The account's user name is the email; everything else travels in the serialized
            // User.
            var account = new Account(u.user_email, new Dictionary<string, string> { { "user", JsonConvert.SerializeObject(u) } });
            Store.Save(account, ServiceId);
        }
    }
}
