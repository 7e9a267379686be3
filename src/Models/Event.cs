/*
 * A plain property bag for an event; start_date is kept as text and attendees as a list of
 * integers.
 */
using System.Collections.Generic;

namespace PrilaTra.Models
{
    public class Event
    {
        public int ID { get; set; }
        public string title { get; set; }
        public string content { get; set; }
        public string start_date { get; set; }
        public List<int> attendees { get; set; }
    }
}
