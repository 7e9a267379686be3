namespace PrilaTra.Models
{
    /// <summary>
    /// A message to the studio; User_id is the sender's member id.
    /// </summary>
    public class Message
    {
        public string Name { get; set; }
        public string Text { get; set; }
        public int User_id { get; set; }
        public string Picture { get; set; }
    }
}
