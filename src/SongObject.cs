using System;

namespace PrilaTra
{
    /// <summary>
    /// One song from the stream's title, with the time it was heard.
    /// </summary>
    public class SongObject
    {
        public string Title { get; set; }
        public string Artist { get; set; }
        public DateTime DateTime { get; set; }

        public SongObject(string title, string artist, DateTime dateTime)
        {
            Title = title;
            Artist = artist;
            DateTime = dateTime;
        }
    }
}
