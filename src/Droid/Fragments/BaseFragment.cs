/*
 * Base class for the app's pages. It holds a title, toolbar and menu-button flags that default to
 * true, a default toolbar colour, and two event-handler slots that subclasses can override or set.
 */
using System;
using Android.OS;
using AndroidX.Fragment.App;

namespace PrilaTra.Droid.Fragments
{

    public class BaseFragment : Fragment
    {
        public EventHandler OnBackPressed { get; set; }
        public EventHandler<BaseFragment> LoadFragment { get; set; }



        public virtual string PageTitle { get; set; }
        public virtual bool HasToolbar { get; set; } = true;
        public virtual bool HasMenuButton { get; set; } = true;
        public virtual QuaviMex.Objects.GenericColor ToolbarColor { get; set; } = QuaviMex.ConfigSettings.DarkBlueColor;
    }

}
