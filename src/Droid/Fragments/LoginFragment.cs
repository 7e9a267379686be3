/*
 * Shows a login form and signs the user in. OnCreateView looks up the fields and buttons, and
 * OnActivityCreated runs after it and attaches the click handlers, so every field is set before a
 * handler can use it. The login button runs loginTapped, which checks the input locally and then
 * calls APIRepository.Login. On success it stores the token and the user on the APIRepository
 * singleton, saves the user through UserRepository and switches MainActivity to RadioFragment. The
 * other three links replace this fragment with the register, password-reset or radio screen.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using PrilaTra.Droid.Helpers;
using PrilaTra.Models;
using PrilaTra.Repositories;
using Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrilaTra.Droid.Fragments
{
    public class LoginFragment : BaseFragment
    {
        #region attributes

        EditText emailInputField;
        EditText passwordInputField;

        TextView tv_passwordReset;

        TextView tv_register;

        TextView btn_skip;

        Button loginButton;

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
            // Inflates with attachToRoot set to false, because the fragment manager adds the
            // returned view to the container itself.
            View view = LayoutInflater.Inflate(Resource.Layout.fragment_login, container, false);

            emailInputField = view.FindViewById<EditText>(Resource.Id.et_email);
            passwordInputField = view.FindViewById<EditText>(Resource.Id.et_password);

            tv_register = view.FindViewById<TextView>(Resource.Id.tv_register);
            tv_passwordReset = view.FindViewById<TextView>(Resource.Id.tv_passwordReset);

            btn_skip = view.FindViewById<TextView>(Resource.Id.btn_skip);

            loginButton = view.FindViewById<Button>(Resource.Id.btn_login);

            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            // Returns before wiring handlers when OnCreateView produced no view, because the
            // fields used below would then be unset.
            if (View is null)
                return;

            // The task returned by loginTapped is not awaited, and loginTapped reports each of its
            // outcomes through an alert.
            loginButton.Click += (sender, e) =>
            {
                loginTapped();
            };

            tv_register.Click += (sender, e) =>
            {
                MainActivity.Instance.LoadFragment(new RegisterFragment());
            };

            tv_passwordReset.Click += (sender, e) =>
            {
                MainActivity.Instance.LoadFragment(new PasswordResetFragment());
            };

            btn_skip.Click += (sender, e) =>
            {
                MainActivity.Instance.LoadFragment(new RadioFragment());
            };
        }
        #endregion

        #region private methods
        /// <summary>
        /// Validation stops at the first check that fails: empty email, then an email that
        /// EmailValidator rejects, then empty password. For example, an email of only spaces fails
        /// the first check, because Trim leaves nothing. Both email checks show the same
        /// empty-email message.
        /// </summary>
        async System.Threading.Tasks.Task loginTapped()
        {
            string email = emailInputField.Text;
            string password = passwordInputField.Text;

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

            if (password.Trim() == "")
            {
                AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.str_alert_title_general), GetString(Resource.String.str_register_empty_password), "Ok");
                return;
            }

            // The progress dialog shown here is hidden on each path below: the message branch,
            // success, the catch and the null response.
            MainActivity.Instance.ShowProgressDialog();
            JObject res = await APIRepository.Instance.Login(email, password);

            if (res != null)
            {
                // A response that carries a "message" key counts as a failed login, whatever its
                // other keys hold.
                if (res["message"] != null)
                {
                    MainActivity.Instance.HideProgressDialog();
                    AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.str_alert_title_general), GetString(Resource.String.str_register_error), "Ok");
                    return;
                }

                try
                {
                    // Null values and JSON members that User lacks are skipped instead of failing
                    // the deserialization, and DateFormatString sets how date strings in the user
                    // JSON are read.
                    var settings = new JsonSerializerSettings
                    {
                        NullValueHandling = NullValueHandling.Ignore,
                        MissingMemberHandling = MissingMemberHandling.Ignore,
                        Formatting = Formatting.Indented,
                        DateFormatString = "yyyy-dd-MM HH:mm:ss"
                    };

                    // If "user" is missing, res["user"].ToString() throws, and the catch turns
                    // that into the unknown-error alert.
                    APIRepository.Instance.Token = (string)res["token"];
                    APIRepository.Instance.UserObject = JsonConvert.DeserializeObject<User>(res["user"].ToString(), settings);
                    // The token and the typed password are copied onto the user object before it
                    // is saved, so the stored user holds both.
                    APIRepository.Instance.UserObject.token = APIRepository.Instance.Token;
                    APIRepository.Instance.UserObject.Password = password;

                    UserRepository.Instance.SaveSecureUser(APIRepository.Instance.UserObject);
                    
                    MainActivity.Instance.HideProgressDialog();
                    MainActivity.Instance.SetupMenuUi();
                    MainActivity.Instance.LoadFragment(new RadioFragment());
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.str_alert_title_general), GetString(Resource.String.str_alert_unknown), "Ok");
                    MainActivity.Instance.HideProgressDialog();
                }
            }
            else
            {
                MainActivity.Instance.HideProgressDialog();
                AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.str_alert_title_general), GetString(Resource.String.str_alert_unknown), "Ok");
            }
            // The response is logged on each path that reaches this line, including null; the
            // early return for a "message" reply skips it.
            Console.WriteLine(res);
        }
        #endregion
    }
}
