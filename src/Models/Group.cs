/*
 * A plain property bag holding an integer ID and a name.
 */
namespace PrilaTra.Models
{
    public class Group
    {
        public int ID { get; set; }
        public string name { get; set; }
    }
}
