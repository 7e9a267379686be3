/*
 * A plain property bag; every value, including date, is kept exactly as set, without checks.
 */
namespace PrilaTra.Models
{
    public class Comment
    {
        public int ID { get; set; }
        public int post { get; set; }
        public int author { get; set; }
        public string content { get; set; }
        public string date { get; set; }
    }
}
