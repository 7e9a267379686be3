/*
 * A ListView adapter over a list of strings: each row is inflated from list_row_menu and shows one
 * title in its tv_title view. Item ids are row positions, and GetItem hands out no object.
 */
using System.Collections.Generic;
using Android.Content;
using Android.Views;
using Android.Widget;

namespace PrilaTra.Droid.Adapters
{
    /// <summary>
    /// The drawer's menu: one row per title, in the order given.
    /// </summary>
    public class MenuAdapter : BaseAdapter
    {
        // MARK: - Properties

        private List<string> items;
        private Context context;
        LayoutInflater layoutInflater;

        // MARK: Constructor

        public MenuAdapter(Context context, List<string> items)
        {
            this.context = context;
            this.items = items;
            layoutInflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        }

        public override int Count
        {
            // The list is kept by reference, not copied, so the row count follows whatever the
            // caller's list holds.
            get { return items.Count; }
        }

        public override Java.Lang.Object GetItem(int position)
        {
            // Gives null for every position; the titles are read only in GetView, straight from
            // items.
            return null;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            if (convertView == null)
            {
                // A row is inflated only when no view is passed in for recycling; a passed view is
                // reused and only its text is replaced.
                convertView = layoutInflater.Inflate(Resource.Layout.list_row_menu, null);
            }
            convertView.FindViewById<TextView>(Resource.Id.tv_title).Text = items[position];
            return convertView;
        }
    }
}
