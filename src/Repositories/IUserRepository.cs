/*
 * Contract for saving, loading and deleting a user, plus a settable context object.
 */
using PrilaTra.Models;

namespace PrilaTra.Repositories
{
    public interface IUserRepository
    {
        object Context
        {
            get;
            set;
        }

        void deleteUser();
        User getUser();
        void SaveSecureUser(User u);
    }
}
