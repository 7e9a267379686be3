/*
 * Feeds a list view with chat messages, drawing each row either as the current user's own message
 * or as someone else's. The constructor looks up the stored user once and keeps it, and GetView
 * compares each message's User_id with that user's ID. That comparison picks the bubble
 * background, the text colours and which of two avatar slots gets the circular profile image. Rows
 * are reused through a holder kept on the view's Tag, and SetItems swaps the whole list and asks
 * the list to redraw.
 */
using System;
using System.Collections.Generic;
using PrilaTra.Droid;
using PrilaTra.Models;
using Android.Content;
using Android.Views;
using Android.Widget;
using FFImageLoading;
using FFImageLoading.Transformations;
using AndroidX.Core.Content;
using Java.Text;
using Android.Graphics;
using PrilaTra.Repositories;

namespace PrilaTra.Droid.Adapters
{
    public class MessagesAdapter : BaseAdapter
    {

        // MARK: - Properties

        private List<Message> items;
        private Context context;
        LayoutInflater layoutInflater;
        User user;

        // MARK: Constructor

        public MessagesAdapter(Context context, List<Message> items)
        {
            this.context = context;
            this.items = items;
            layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // The user is read only here, so a login change made after construction is not seen
            // until a new adapter is created.
            user = UserRepository.Instance.getUser();
            // With no stored user a placeholder with ID 0 is used, so GetView never dereferences
            // null and only messages whose User_id is 0 are drawn as sent by this user.
            if (user == null)
            {
                user = new User();
                user.ID = 0;
            }
        }

        public override int Count
        {
            get { return items.Count; }
        }

        /// <summary>
        /// Callers read messages through GetPostItem, while this override and GetItemId return
        /// fixed values.
        /// </summary>
        public override Java.Lang.Object GetItem(int position)
        {
            return null;
        }

        public Message GetPostItem(int position)
        {
            return items[position];
        }

        public override long GetItemId(int position)
        {
            return 0L;
        }

        /// <summary>
        /// Replaces the list reference outright and redraws; the caller's list is used as it is and
        /// is not copied.
        /// </summary>
        public void SetItems(List<Message> items)
        {
            this.items = items;
            this.NotifyDataSetChanged();
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            Viewholder holder;

            // A null convertView means no recycled row is available, so the layout is inflated and
            // its child views are cached in a holder stored on the Tag; a recycled row reuses that
            // holder.
            if (convertView == null)
            {
                convertView = layoutInflater.Inflate(Resource.Layout.messages_list_item, null);
                holder = new Viewholder();
                holder.name = convertView.FindViewById<TextView>(Resource.Id.name);
                holder.text = convertView.FindViewById<TextView>(Resource.Id.text);
                holder.profile_image = convertView.FindViewById<ImageView>(Resource.Id.profileimage);
                holder.my_profile_image = convertView.FindViewById<ImageView>(Resource.Id.myimage);
                holder.ll_bubble = convertView.FindViewById<LinearLayout>(Resource.Id.message_bubble);
                convertView.Tag = holder;
            }
            else
            {
                holder = convertView.Tag as Viewholder;
            }

            var data = items[position];
            holder.name.Text = data.Name;
            holder.text.Text = data.Text;

            // Both branches set visibility, background, both colours and the image, so a recycled
            // row last drawn for the other kind of message is fully overwritten.
            if (user.ID == data.User_id) {
                // From me
                holder.profile_image.Visibility = ViewStates.Invisible;
                holder.my_profile_image.Visibility = ViewStates.Visible;
                holder.ll_bubble.SetBackgroundResource(Resource.Drawable.rounded_corners_yellow);
                holder.text.SetTextColor(new Color(ContextCompat.GetColor(context, Resource.Color.radio_purple)));
                holder.name.SetTextColor(new Color(ContextCompat.GetColor(context, Resource.Color.radio_purple)));

                // Loads data.Picture, cut to a circle and cached in memory only, into the slot
                // used for this user's own avatar.
                ImageService.Instance.LoadUrl(data.Picture)
                .WithCache(FFImageLoading.Cache.CacheType.Memory)
                .Transform(new CircleTransformation())
                .Into(holder.my_profile_image);
            }
            else {
                // From someone else
                holder.profile_image.Visibility = ViewStates.Visible;
                holder.my_profile_image.Visibility = ViewStates.Invisible;
                holder.ll_bubble.SetBackgroundResource(Resource.Drawable.rounded_corners_white);
                holder.text.SetTextColor(new Color(ContextCompat.GetColor(context, Resource.Color.dark_gray)));
                holder.name.SetTextColor(new Color(ContextCompat.GetColor(context, Resource.Color.dark_gray)));

                ImageService.Instance.LoadUrl(data.Picture)
                .WithCache(FFImageLoading.Cache.CacheType.Memory)
                .Transform(new CircleTransformation())
                .Into(holder.profile_image);
            }          

            return convertView;

        }

        private class Viewholder : Java.Lang.Object
        {
            public TextView name { get; set; }
            public TextView text { get; set; }
            public ImageView profile_image { get; set; }
            public ImageView my_profile_image { get; set; }
            public LinearLayout ll_bubble { get; set; }
        }

    }
}
