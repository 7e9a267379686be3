/*
 * Turns a list of posts into list rows. Each row shows the title, a thumbnail loaded from the
 * post's image URL, and the post content rendered from HTML and cut to at most 60 characters. The
 * constructor puts an empty list in place of null, so Count works before any data arrives.
 * SetItems replaces the list and redraws, and GetView reuses rows through a holder kept on the
 * view's Tag.
 */
using System;
using System.Collections.Generic;
using PrilaTra.Droid;
using PrilaTra.Models;
using Android.Content;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using Android.Graphics;
using Android.Text;

namespace PrilaTra.Droid.Adapters
{
    public class NewsListAdapter : BaseAdapter
    {

        // MARK: - Properties

        private List<Post> items;
        private Context context;
        LayoutInflater layoutInflater;

        // MARK: Constructor

        public NewsListAdapter(Context context, List<Post> items)
        {
            this.context = context;
            this.items = items;
            layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);

            // Keeps Count at zero instead of failing when the caller has no posts yet.
            if (this.items == null)
            {
                this.items = new List<Post>();
            }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Callers read posts through GetPostItem, while this override and GetItemId return fixed
        /// values.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public Post GetPostItem(int position)
        {
            return items[position];
        }

        public override long GetItemId(int position)
        {
            return 0L;
        }

        public void SetItems(List<Post> items)
        {
            this.items = items;
            this.NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            Viewholder holder;

            if (convertView == null)
            {
                convertView = layoutInflater.Inflate(Resource.Layout.news_list_item, null);
                holder = new Viewholder();
                holder.post_title = convertView.FindViewById<TextView>(Resource.Id.post_title);
                holder.post_content = convertView.FindViewById<TextView>(Resource.Id.post_content);
                holder.image = convertView.FindViewById<ImageView>(Resource.Id.thumbnail);
                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as Viewholder;
            }

            var data = items[position];

            // Android N (API 24) and later use the FromHtml overload that takes a mode flag; older
            // versions only offer the single-argument form.
            if (Android.OS.Build.VersionCodes.N <= Android.OS.Build.VERSION.SdkInt)
            {
                var htmlString = Html.FromHtml(data.post_content, FromHtmlOptions.ModeLegacy);
                // The length counted is that of the rendered text, so tags do not count: content
                // '<b>Hello</b>' is 5 characters long and is shown whole, while rendered text of
                // 100 characters is cut to its first 60.
                if (htmlString.Length() > 60)
                {
                    holder.post_content.TextFormatted = Html.FromHtml(data.post_content, FromHtmlOptions.ModeLegacy).SubSequenceFormatted(0, 60);
                }
                else
                {
                    holder.post_content.TextFormatted = Html.FromHtml(data.post_content, FromHtmlOptions.ModeLegacy);
                }

            }
            else
            {
                var htmlString = Android.Text.Html.FromHtml(data.post_content);

                if (htmlString.Length() > 60)
                {
                    holder.post_content.TextFormatted = Html.FromHtml(data.post_content).SubSequenceFormatted(0, 60);
                }
                else
                {
                    holder.post_content.TextFormatted = Android.Text.Html.FromHtml(data.post_content);
                }
            }


            holder.post_title.Text = data.post_title;

            // Loads data.image into the thumbnail, caching it in memory only.
            ImageService.Instance.LoadUrl(data.image)
                .WithCache(FFImageLoading.Cache.CacheType.Memory)
                .Into(holder.image);

            return convertView;

        }

        private class Viewholder : Java.Lang.Object
        {
            public TextView post_title { get; set; }
            public TextView post_content { get; set; }
            public ImageView image { get; set; }
        }

    }
}
