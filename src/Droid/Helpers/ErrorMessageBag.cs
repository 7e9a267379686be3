/*
 * Collects error messages and shows them all in one dialog, headed by Title, with Message followed
 * by a blank line and then each error on its own line in the order added.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using AndroidX.AppCompat.App;

namespace PrilaTra.Droid.Helpers
{
    public class ErrorMessageBag
    {
        List<string> Errors = new List<string>();

        public string Title = "Oeps!";
        public string Message = "Het volgende ging fout:";

        public ErrorMessageBag()
        {
        }

        public void Add(string msg)
        {
            Errors.Add(msg);
        }

        public bool HasErrors()
        {
            return Errors.Any();
        }

        /// <summary>
        /// With errors "A" and "B", this returns Message + "\n\nA\nB".
        /// </summary>
        string BuildMessage()
        {
            var errorMsg = Message + "\n";

            foreach (var err in Errors)
            {
                errorMsg += "\n" + err;
            }

            return errorMsg;
        }

        /// <summary>
        /// Shows the dialog even when no errors were added, so callers check HasErrors first; a
        /// null callback leaves OK simply closing it.
        /// </summary>
        public void DisplayErrors(Context context, IDialogInterfaceOnClickListener callback)
        {
            var builder = new AndroidX.AppCompat.App.AlertDialog.Builder(context);
            builder.SetTitle(Title)
                   .SetMessage(BuildMessage())
                   .SetPositiveButton("OK", callback);

            builder.Create().Show();
        }

        public void DisplayErrors(Context context)
        {
            DisplayErrors(context, null);
        }

    }
}
