/*
 * Shows a form that asks the server to send a password-reset mail. OnCreateView finds the views,
 * and OnActivityCreated wires the back button to LoginFragment and the send button to
 * sendButtonPressed. That method checks the email locally and calls APIRepository.ForgotPassword
 * on a pool thread. It handles the JSON reply on the UI thread: a "message" key means an error,
 * success true shows a confirmation alert with a handler that loads LoginFragment, and success
 * false shows a no-user alert.
 */
using System;
using Android.OS;
using Newtonsoft.Json.Linq;
using View = Android.Views.View;
using Android.Views;
using Android.Widget;
using Core;
using PrilaTra.Droid.Helpers;

namespace PrilaTra.Droid.Fragments
{
    public class PasswordResetFragment : BaseFragment
    {
        #region Attributes

        EditText et_email;

        TextView btn_send;
        Button btn_back;

        #endregion

        #region getter methods

        public override bool HasToolbar
        {
            get { return false; }
        }
        #endregion

        #region creation methods

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_password_reset, container, false);
            et_email = view.FindViewById<EditText>(Resource.Id.et_email);

            btn_back = view.FindViewById<Button>(Resource.Id.btn_back);
            btn_send = view.FindViewById<TextView>(Resource.Id.btn_send);

            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // Returns before wiring handlers when no view was created, because the buttons would
            // then be unset.
            if (View is null)
                return;

            btn_back.Click += (sender, e) =>
            {
                MainActivity.Instance.LoadFragment(new LoginFragment());
            };

            btn_send.Click += (sender, e) =>
            {
                // Passes a null sender and null args, which sendButtonPressed never reads.
                sendButtonPressed(null, null);
            };
        }

        #endregion

        #region private methods

        /// <summary>
        /// An email that is empty or only whitespace, and an email that EmailValidator rejects,
        /// both stop here with the same empty-email alert before any request is made.
        /// </summary>
        private void sendButtonPressed(object sender, EventArgs e)
        {
            string email = et_email.Text;

            if (email.Trim() == "")
            {
                AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.str_alert_title_general), GetString(Resource.String.str_register_empty_email), "Ok");
                return;
            }

            if (!EmailValidator.IsValidEmailId(email))
            {
                AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.str_alert_title_general), GetString(Resource.String.str_register_empty_email), "Ok");
                return;
            }

            MainActivity.Instance.ShowProgressDialog();

            // The request runs off the UI thread. Each reply, including null, is handled inside
            // RunOnUiThread, which first hides the progress dialog.
            System.Threading.Tasks.Task.Run(async () =>
            {
                var res = await APIRepository.Instance.ForgotPassword(email);

                MainActivity.Instance.RunOnUiThread(() =>
                {
                    MainActivity.Instance.HideProgressDialog();

                    // A null reply only closes the progress dialog and shows no alert.
                    if (res is null)
                        return;

                    // A "message" key is treated as a server error before "success" is read.
                    if (res["message"] != null)
                    {
                        AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.str_alert_title_general), GetString(Resource.String.str_register_error), "Ok");
                        return;
                    }

                    try
                    {
                        // Value<bool> throws when "success" is missing or cannot be converted to
                        // bool, and the catch reports that as an unknown error.
                        var successString = res["success"].Value<bool>();

                        // if success, show alert and return to login
                        if (successString == true)
                        {
                            AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.str_alert_title_general), GetString(Resource.String.str_passwordreset_sent), "Ok", (_sender, _e) =>
                            {
                                MainActivity.Instance.LoadFragment(new LoginFragment());
                            });
                        }
                        else
                        {
                            AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.str_alert_title_general), GetString(Resource.String.str_register_no_user), "Ok");
                        }
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e);
                        AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.str_alert_title_general), GetString(Resource.String.str_alert_unknown), "Ok");
                    }
                });
            });
        }

        #endregion
    }
}
