/*
 * Finds the fragment currently on top. With a back stack, it looks up the top entry's name as a
 * fragment tag, which only finds a fragment when it was pushed with name equal to tag. Otherwise
 * it returns the first non-null, visible fragment in the manager's list, or null.
 */
using AndroidX.Fragment.App;
using System.Collections.Generic;

namespace PrilaTra.Droid.Helpers
{
    public class NavigationHelper
    {
        public static Fragment getCurrentTopFragment(FragmentManager fm)
        {
            int count = fm.BackStackEntryCount;
            if (count > 0)
            {
                FragmentManager.IBackStackEntry entry = fm.GetBackStackEntryAt(count-1);
                return fm.FindFragmentByTag(entry.Name);
            }
             
            IList<Fragment> fragments = fm.Fragments;
            if (fragments != null && fragments.Count > 0)
            {
                foreach (Fragment fragment in fragments)
                {
                    if (fragment != null && !fragment.IsHidden)
                        return fragment;
                }
            }
            return null;
        }
    }
}
