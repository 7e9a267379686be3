/*
 * Shows one news post, with its title, HTML content and image, and offers a share action. Create
 * stores the post in a field before the fragment is shown, and OnViewCreated fills the views from
 * it. The share row sends the title and GUID as plain text through the system chooser. With no
 * post, the views stay empty and sharing does nothing.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrilaTra.Droid.Helpers;
using PrilaTra.Models;
using Core;
using FFImageLoading;
using FFImageLoading.Cache;

namespace PrilaTra.Droid.Fragments
{
    public class NieuwsDetailsFragment : BaseFragment
    {
        #region Attributes

        Post post;

        TextView tv_title;
        TextView tv_content;
        ImageView iv_image;
        LinearLayout ll_share;

        #endregion

        #region Getter Methods

        public override bool HasMenuButton
        {
            get { return false; }
        }

        public override string PageTitle
        {
            get { return "NIEUWS"; }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The post is kept only in this field, not in the fragment's arguments bundle, so a
        /// fragment the system recreates has a null post and stops at the guards below.
        /// </summary>
        public static NieuwsDetailsFragment Create(Post post)
        {
            var fragment = new NieuwsDetailsFragment();
            fragment.post = post;
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_nieuws_details, container, false);
            tv_title = view.FindViewById<TextView>(Resource.Id.tv_title);
            tv_content = view.FindViewById<TextView>(Resource.Id.tv_content);
            iv_image = view.FindViewById<ImageView>(Resource.Id.iv_image);
            ll_share = view.FindViewById<LinearLayout>(Resource.Id.ll_share);
            ll_share.Click += (sender, e) =>
            {
                if (post is null)
                    return;
                var sharingIntent = new Intent();
                sharingIntent.SetAction(Intent.ActionSend);
                // Shared text is the site name, the title on the next line, then the GUID, e.g.
                // "PrilaTra:\nTitle\n<guid>".
                sharingIntent.PutExtra(Intent.ExtraText, string.Format("PrilaTra:\n{0}\n{1}", post.post_title, post.GUID));
                sharingIntent.SetType("text/plain");
                // CreateChooser lets the user pick the target app each time, with "PrilaTra
                // Nieuws" as the chooser title.
                StartActivity(Intent.CreateChooser(sharingIntent, "PrilaTra Nieuws"));
            };
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);
            if (View is null || post is null)
                return;

            tv_title.Text = post.post_title;
            // post_content is rendered as HTML through TextViewHelper instead of being shown as
            // raw text.
            TextViewHelper.SetHtmlText(tv_content, post.post_content);
            // FFImageLoading loads post.image as a URL and caches the image in memory only.
            ImageService.Instance.LoadUrl(post.image).WithCache(CacheType.Memory).Into(iv_image);
        }

        #endregion
    }
}
