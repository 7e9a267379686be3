/*
 * Shows the player's song history under a fixed header row. Position 0 always inflates the header
 * layout, and every later position shows the song one place earlier in the list. Each song row
 * shows the title, the artist and the play time converted to local time as HH:mm:ss. SetItems
 * swaps the list and redraws.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Text;
using Android.Views;
using Android.Widget;
using Java.Lang;

namespace PrilaTra.Droid.Adapters
{
    public class PlaylistAdapter : BaseAdapter
    {

        // MARK: - Properties

        private List<SongObject> items;
        private Context context;
        LayoutInflater layoutInflater;

        // MARK: Constructor

        public PlaylistAdapter(Context context, List<SongObject> items)
        {
            this.context = context;
            this.items = items;
            layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        public override int Count
        {
            // One extra row holds the header: three songs give a Count of 4, and position 1 shows
            // items[0].
            get { return items.Count + 1; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public override long GetItemId(int position)
        {
            return 0L;
        }

        public void SetItems(List<SongObject> items)
        {
            this.items = items;
            this.NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            Viewholder holder = null;

            // A new view is inflated on every call instead of reusing convertView, so a recycled
            // header is never filled as a song row, and no song row is ever reused as the header.
            if (position > 0) 
            {
                convertView = layoutInflater.Inflate(Resource.Layout.playlist_row_item, null);
                holder = new Viewholder();
                holder.tv_song = convertView.FindViewById<TextView>(Resource.Id.tv_song);
                holder.tv_time = convertView.FindViewById<TextView>(Resource.Id.tv_time);
                holder.tv_artist = convertView.FindViewById<TextView>(Resource.Id.tv_artist);

                convertView.Tag = holder;
                
                SongObject data = items[position - 1];
                holder.tv_song.Text = data.Title;
                holder.tv_artist.Text = data.Artist;
                holder.tv_time.Text = data.DateTime.ToLocalTime().ToString("HH:mm:ss");
            } 
            else  
            {
                // The header row gets an empty holder, and nothing in it is bound.
                convertView = layoutInflater.Inflate(Resource.Layout.playlist_header_item, null);
                holder = new Viewholder();
                convertView.Tag = holder;
            }

            return convertView;

        }

        private class Viewholder : Java.Lang.Object
        {
            public TextView tv_song { get; set; }
            public TextView tv_artist { get; set; }
            public TextView tv_time { get; set; }
        }

    }
}
