/*
 * Builds a dialog with the app's alert theme that the user cannot dismiss with the back button or
 * an outside tap. It adds a negative button only when a negative title is given and shows the
 * dialog on the UI thread. Nothing is shown when the activity is already finishing.
 */
using System;
using Android.App;
using Android.Content;
using AndroidX.AppCompat.App;

namespace PrilaTra.Droid.Helpers
{
    public static class AlertHelperClass
    {
        public static void ShowAlert(Activity context, string alertTitle, string alertMessage, string positiveTitle = "Ok", EventHandler<DialogClickEventArgs> positiveEvent = null, string negativeTitle = null, EventHandler<DialogClickEventArgs> negativeEvent = null)
        {
            if (!context.IsFinishing)
            {
                AndroidX.AppCompat.App.AlertDialog.Builder alert = new AndroidX.AppCompat.App.AlertDialog.Builder(context, Resource.Style.MyAlertDialogTheme);
                alert.SetTitle(alertTitle);
                alert.SetMessage(alertMessage);
                // With a null positiveEvent, the button still closes the dialog.
                alert.SetPositiveButton(positiveTitle, positiveEvent);
                alert.SetCancelable(false);

                if (!string.IsNullOrEmpty(negativeTitle))
                {
                    alert.SetNegativeButton(negativeTitle, negativeEvent);
                }

                context.RunOnUiThread(() => {
                    alert.Show();              
                });
            }
        }
    }
}
