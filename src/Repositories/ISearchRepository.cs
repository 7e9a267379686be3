/*
 * Contract for filtering given member and post lists by a search text.
 */
using PrilaTra.Models;
using System.Collections.Generic;

namespace PrilaTra.Repositories
{
    public interface ISearchRepository
    {
        List<User> SearchMembers(string searchText, List<User> members);
        List<Post> SearchPosts(string searchText, List<Post> posts);
    }
}
