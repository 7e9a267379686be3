/*
 * A plain property bag for a post; the date, image and GUID are kept as strings with no parsing.
 */
namespace PrilaTra.Models
{
    public class Post
    {
        public int ID { get; set; }
        public string post_title { get; set; }
        public string post_content { get; set; }
        public string post_date { get; set; }
        public string image { get; set; }
        public string GUID { get; set; }
    }
}
