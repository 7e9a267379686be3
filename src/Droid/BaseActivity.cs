using Android.App;
using Android.Content.PM;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Core.App;
using AndroidX.Core.Content;

namespace PrilaTra.Droid
{
    /// <summary>
    /// Base of the app's activities: the main containers, the progress dialog, the keyboard and
    /// permission checks. The dialog methods may be called from any thread.
    /// </summary>
    public class BaseActivity : AppCompatActivity
    {
        public RelativeLayout mainContainer;
        public FrameLayout mainFragment;

        private ProgressDialog progressDialog;

        public void ShowProgressDialog()
        {
            RunOnUiThread(() =>
            {
                if (progressDialog == null)
                {
                    progressDialog = new ProgressDialog(this);
                    progressDialog.SetMessage("Even geduld...");
                    progressDialog.SetCancelable(false);
                }
                progressDialog.Show();
            });
        }

        public void HideProgressDialog()
        {
            RunOnUiThread(() =>
            {
                if (progressDialog != null && progressDialog.IsShowing)
                {
                    progressDialog.Dismiss();
                }
            });
        }

        public void HideKeyboard()
        {
            var inputMethodManager = (InputMethodManager)GetSystemService(InputMethodService);
            if (CurrentFocus != null)
            {
                inputMethodManager.HideSoftInputFromWindow(CurrentFocus.WindowToken, HideSoftInputFlags.None);
            }
        }

        /// <summary>
        /// True when the permission is granted; otherwise it is requested and this returns false.
        /// </summary>
        public bool GetPermission(string permission)
        {
            if (ContextCompat.CheckSelfPermission(this, permission) == Permission.Granted)
            {
                return true;
            }
            ActivityCompat.RequestPermissions(this, new[] { permission }, 0);
            return false;
        }
    }
}
