/*
 * Keeps a first-launch flag in the app's default shared preferences.
 */
using Android.Content;
using Android.Preferences;

namespace PrilaTra.Droid.Helpers
{
    public class PreferenceHelper
    {
        private static string IS_FIRST_TIME_LAUNCHING_APP = "ISNOTFIRSTTIME";
        private ISharedPreferences mSharedPrefs;
        private ISharedPreferencesEditor mPrefsEditor;
        private Context mContext;

        public PreferenceHelper(Context context)
        {
            mContext = context;
            mSharedPrefs = PreferenceManager.GetDefaultSharedPreferences(mContext);
            mPrefsEditor = mSharedPrefs.Edit();
        }


        public void SetFirstTime()
        {
            // Stores false under the key. getFirstTime returns true until this has run once,
            // because its default applies only while the key is absent. Commit writes
            // synchronously.
            mPrefsEditor.PutBoolean(IS_FIRST_TIME_LAUNCHING_APP, false);
            mPrefsEditor.Commit();
        }

        public bool getFirstTime()
        {
            return mSharedPrefs.GetBoolean(IS_FIRST_TIME_LAUNCHING_APP, true);
        }
    }
}
