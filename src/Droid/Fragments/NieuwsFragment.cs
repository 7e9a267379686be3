/*
 * News page that inflates a list, fetches news posts on a background task and, back on the UI
 * thread, binds them through a NewsListAdapter. Tapping a row opens a detail fragment for that
 * post and adds it to the back stack. A progress dialog is shown before the fetch and hidden after
 * both success and failure.
 */
using System;
using System.Collections.Generic;
using PrilaTra.Droid;
using PrilaTra.Droid.Adapters;
using PrilaTra.Models;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace PrilaTra.Droid.Fragments
{
    public class NieuwsFragment : BaseFragment
    {

        // MARK: Properties

        public override string PageTitle
        {
            get { return "NIEUWS"; }
        }

        // MARK: - Private properties

        private ListView lv_news;
        private List<Post> newsItems;
        private NewsListAdapter newsListAdapter;

        // MARK: - Lifecycle

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_news, container, false);
            lv_news = view.FindViewById<ListView>(Resource.Id.lv_news);
            return view;
        }

        public override void OnViewCreated(View view, Bundle savedInstanceState)
        {
            base.OnViewCreated(view, savedInstanceState);

            // Without a view the list field is unset, so nothing is wired or fetched.
            if (View == null)
                return;

            // Rows exist only after the adapter has been set, so a tap always finds
            // newsListAdapter assigned.
            lv_news.ItemClick += (sender, e) =>
            {
                var model = newsListAdapter.GetPostItem(e.Position);
                MainActivity.Instance.LoadFragmentAndAddToBackStack(NieuwsDetailsFragment.Create(model));
            };

            getNews();
        }
        
        private void getNews()
        {
            MainActivity.Instance.ShowProgressDialog();
            System.Threading.Tasks.Task.Run(async () =>
            {
                try
                {                 
                    newsItems = await APIRepository.Instance.GetPostByCatagorieNews(0);

                    // Creating the adapter and binding the list touch views, so both run on the UI
                    // thread after the await.
                    MainActivity.Instance.RunOnUiThread(() =>
                    {
                        newsListAdapter = new NewsListAdapter(MainActivity.Instance, newsItems);
                        lv_news.Adapter = newsListAdapter;
                        MainActivity.Instance.HideProgressDialog();
                    });
                }
                catch (Exception exception)
                {
                    System.Console.WriteLine(exception.Message);
                    MainActivity.Instance.RunOnUiThread(() => MainActivity.Instance.HideProgressDialog());
                }

            });
        }
    }
}
