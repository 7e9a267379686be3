namespace PrilaTra.Store.Models
{
    /// <summary>
    /// A treasure-hunt beacon: matched by its iBeacon UUID, major and minor; Seen once found.
    /// </summary>
    public class Beacon
    {
        public int ID { get; set; }
        public string NotificationMsg { get; set; }
        public bool Seen { get; set; }
        public string UUID { get; set; }
        public int Major { get; set; }
        public int Minor { get; set; }
    }
}
