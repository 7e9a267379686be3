/*
 * Shows a web page in a WebView with a caller-supplied title. The create factory stores the URL
 * and title on a new fragment. The WebView stays invisible until a page finishes loading; the
 * page-finished event then runs a script that hides the page's header, sidebar footer, secondary
 * column and footer, and the view is shown. MyWebViewClient turns OnPageFinished into a C# event
 * that the fragment subscribes to.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using PrilaTra.Repositories;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ServiceStack.Text;
using Android.Graphics;
using PrilaTra.Droid.Helpers;
using System.Net.Http;
using Android.Webkit;

namespace PrilaTra.Droid.Fragments
{
    public class WebViewFragment : BaseFragment
    {
        public string url;
        WebView webView;

        private string _pageTitle = "";
        public override string PageTitle { get { return _pageTitle; } }

        /// <summary>
        /// The URL and title go into fields, not into an arguments bundle.
        /// </summary>
        public static WebViewFragment create(string url, string pageTitle)
        {
            WebViewFragment fragment = new WebViewFragment();
            fragment.url = url;
            fragment._pageTitle = pageTitle;
            return fragment;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_webview, container, false);

            webView = view.FindViewById<WebView>(Resource.Id.wv_webview);

            // Needed for the hiding script that is injected once a page finishes.
            webView.Settings.JavaScriptEnabled = true;

            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            if (View == null)
            {
                return;
            }

            // Hidden so the page's header and footer do not flash before the script removes them.
            webView.Visibility = ViewStates.Invisible;

            webView.LoadUrl(this.url);

            var webClient = new MyWebViewClient();
            webView.SetWebViewClient(webClient);
            // Fires for every page that finishes in this WebView, including pages reached by
            // links, so the script runs and the view is shown again for each one.
            webClient.pageFinished += (object sender, string url) => {
                Android.Util.Log.Debug("Profile Fragment", "URL: " + url);
                // The script calls jQuery, so it hides elements only on pages that load jQuery.
                webView.LoadUrl("javascript:(function() {jQuery('header').hide(); jQuery('#sidebar-footer').hide(); jQuery('#secondary').hide(); jQuery('footer').hide();})()");

                webView.Visibility = ViewStates.Visible;

                Android.Util.Log.Debug("Profile Fragment", "Page finished loading");
            };
        }

        private class MyWebViewClient : WebViewClient
        {
            /// <summary>
            /// Raised with the finished URL after the base handling; it stays null, and nothing is
            /// raised, until a subscriber is added.
            /// </summary>
            public EventHandler<string> pageFinished;

            public override void OnPageStarted(Android.Webkit.WebView view, string url, Bitmap favicon)
            {
                base.OnPageStarted(view, url, favicon);
            }

            public override void OnPageFinished(WebView view, string url)
            {
                base.OnPageFinished(view, url);
                pageFinished?.Invoke(this, url);
            }
        }
    }
}
