/*
 * Registers a new account from a form with an optional profile photo. OnCreateView only looks up
 * the views, and OnActivityCreated attaches the click handlers once the view exists.
 * RegisterButtonPressed checks the inputs in a fixed order and then runs a background task:
 * register, log in with the same credentials, store the token and user, upload the profile with
 * any photo bytes, and open the radio screen. OnActivityResult fills the shared bitmap field from
 * the picker or the camera, and the registration task reads that field later, so a photo counts
 * only if it is chosen before the button is pressed. Work inside the task that touches the UI is
 * posted back with RunOnUiThread.
 */
using System;

using Android.OS;
using Android.Views;
using Android.Widget;
using PrilaTra.Repositories;
using PrilaTra.Droid.Helpers;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using System.IO;
using PrilaTra.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PrilaTra.Droid.Fragments
{
    public class RegisterFragment : BaseFragment
    {
        private EditText emailInputField;
        private EditText passwordInputField;
        private EditText tv_firstname;
        private EditText tv_lastname;
        private EditText tv_password_repeat;
        private TextView tv_register;

        public override bool HasToolbar
        {
            get
            {
                return false;
            }
        }

        Button RegisterButton;
        ImageView iv_camera;
        ImageView iv_pick_image;
        /// <summary>
        /// Stays null until a picker or camera result loads. When it is null, registration uploads
        /// an empty byte array.
        /// </summary>
        Bitmap bitmap;

        /// <summary>
        /// Created in OnActivityCreated. Camera results read their URI back from this same
        /// instance, so the instance must survive from the click until OnActivityResult.
        /// </summary>
        CameraHelper cameraHelper;

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            View view = inflater.Inflate(Resource.Layout.fragment_register, container, false);
            tv_firstname = view.FindViewById<EditText>(Resource.Id.tv_firstname);
            tv_lastname = view.FindViewById<EditText>(Resource.Id.tv_lastname);
            emailInputField = view.FindViewById<EditText>(Resource.Id.tv_email);
            passwordInputField = view.FindViewById<EditText>(Resource.Id.tv_password);
            tv_password_repeat = view.FindViewById<EditText>(Resource.Id.tv_password_repeat);
            tv_register = view.FindViewById<TextView>(Resource.Id.tv_register);
            RegisterButton = view.FindViewById<Button>(Resource.Id.button_register);
            iv_camera = view.FindViewById<ImageView>(Resource.Id.iv_camera);
            iv_pick_image = view.FindViewById<ImageView>(Resource.Id.iv_pick_image);

            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // Without a view there are no widgets to wire, so no handlers are attached.
            if (View == null)
            {
                return;
            }

            cameraHelper = new CameraHelper(this.Context, MainActivity.Instance);

            // The click arguments are dropped; RegisterButtonPressed does not use them.
            RegisterButton.Click += (s, e) => { RegisterButtonPressed(null, null); };

            tv_register.Click += (s, e) => { MainActivity.Instance.LoadFragment(new LoginFragment()); };

            // Opens the sponsor page in an external app through an ActionView intent.
            View.FindViewById<TextView>(Resource.Id.tv_sponsoren).Click += (s, e) =>
            {
                var uri = Android.Net.Uri.Parse("https://www.radiostation.example/donatie/");
                var intent = new Intent(Intent.ActionView, uri);
                StartActivity(intent);
            };

            iv_camera.Click += (s, e) =>
            {
                // A null intent means the helper could not prepare a capture, and nothing is
                // started.
                var cameraIntent = cameraHelper.ShowCameraIntent(CameraHelper.REQUEST_CAMERA_IMAGE);

                if (cameraIntent != null)
                {
                    StartActivityForResult(Intent.CreateChooser(cameraIntent, "Kies een afbeelding"), CameraHelper.REQUEST_CAMERA_IMAGE);
                }
            };

            iv_pick_image.Click += (s, e) =>
            {
                var helper = new ImageHelper(Activity);
                var pickerIntent = helper.OpenImagePicker(ImageHelper.REQUEST_PICK_IMAGE);
                if (pickerIntent != null)
                {
                    StartActivityForResult(Intent.CreateChooser(pickerIntent, "Kies een afbeelding"), ImageHelper.REQUEST_PICK_IMAGE);
                }
            };
        }

        /// <summary>
        /// The checks run in this order: blank email, invalid email format (both show the same
        /// message), blank password, mismatched repeat, and the terms box. A password of only
        /// spaces counts as blank, but the repeat comparison is exact and untrimmed, so " a" and
        /// "a" do not match.
        /// </summary>
        void RegisterButtonPressed(object sender, EventArgs e)
        {
            string firstname = tv_firstname.Text;
            string lastname = tv_lastname.Text;
            string email = emailInputField.Text;
            string password = passwordInputField.Text;
            if (email.Trim() == "")
            {
                Helpers.AlertHelperClass.ShowAlert(base.Activity, base.GetString(Resource.String.alert_error_title), base.GetString(Resource.String.alert_error_email_not_set_message), "Ok", null, null, null);
                return;
            }
            if (!EmailValidator.IsValidEmailId(email))
            {
                Helpers.AlertHelperClass.ShowAlert(base.Activity, base.GetString(Resource.String.alert_error_title), base.GetString(Resource.String.alert_error_email_not_set_message), "Ok", null, null, null);
                return;
            }
            if (password.Trim() == "")
            {
                Helpers.AlertHelperClass.ShowAlert(base.Activity, base.GetString(Resource.String.alert_error_title), base.GetString(Resource.String.alert_error_password_not_set_message), "Ok", null, null, null);
                return;
            }
            if (password != tv_password_repeat.Text)
            {
                Helpers.AlertHelperClass.ShowAlert(base.Activity, base.GetString(Resource.String.alert_error_title), base.GetString(Resource.String.alert_error_password_not_same_message), "Ok", null, null, null);
                return;
            }


            if(View.FindViewById<CheckBox>(Resource.Id.cb_terms_conditions).Checked == false)
            {
                Helpers.AlertHelperClass.ShowAlert(base.Activity, base.GetString(Resource.String.alert_error_title), "Je moet akkoord gaan met de algemene voorwaarden", "Ok", null, null, null);
                return;
            }

            // Disabled to block a second submit while the request runs. The failure branches and
            // the final block below turn it back on.
            RegisterButton.Enabled = false;
            // Runs off the UI thread, so the progress dialog, alerts and button changes are posted
            // through RunOnUiThread.
            Task.Run(async () =>
            {
                MainActivity.Instance.RunOnUiThread(() =>
                {
                    MainActivity.Instance.ShowProgressDialog();

                });

                try
                {
                    JObject registerResponse = await APIRepository.Instance.Register(password, email, firstname, lastname);

                    if (registerResponse != null)
                    {

                        // The code is compared as a string: "406" shows the email-already-used
                        // message, and any other code besides "200" shows the generic error. The
                        // return below leaves the task, so the posted lambda hides the progress
                        // dialog and re-enables the button itself.
                        if (registerResponse["code"].ToString() != "200")
                        {
                            MainActivity.Instance.RunOnUiThread(() =>
                            {
                                if (registerResponse["code"].ToString() == "406")
                                {
                                    Helpers.AlertHelperClass.ShowAlert(base.Activity, base.GetString(Resource.String.alert_error_title), base.GetString(Resource.String.alert_error_email_already_used), "Ok", null, null, null);
                                    MainActivity.Instance.HideProgressDialog();
                                    RegisterButton.Enabled = true;
                                    return;
                                }

                                Helpers.AlertHelperClass.ShowAlert(base.Activity, base.GetString(Resource.String.alert_error_title), base.GetString(Resource.String.alert_error_generic_message), "Ok", null, null, null);
                                MainActivity.Instance.HideProgressDialog();
                                RegisterButton.Enabled = true;
                            });
                            return;
                        }
                        else
                        {
                            // Logs in right after registering, using the values read from the
                            // form.
                            JObject loginResponse = await APIRepository.Instance.Login(email, password);

                            // A null response or any "message" field counts as a failed login.
                            if (loginResponse == null || loginResponse["message"] != null)
                            {
                                MainActivity.Instance.RunOnUiThread(() =>
                                {
                                    RegisterButton.Enabled = true;
                                    MainActivity.Instance.HideProgressDialog();
                                    Helpers.AlertHelperClass.ShowAlert(base.Activity, base.GetString(Resource.String.alert_error_title), base.GetString(Resource.String.alert_error_generic_message), "Ok", null, null, null);
                                });
                                return;
                            }
                            else
                            {
                                APIRepository.Instance.Token = (string)loginResponse["token"];

                                var jsonSettings = new JsonSerializerSettings
                                {
                                    NullValueHandling = NullValueHandling.Ignore,
                                    MissingMemberHandling = MissingMemberHandling.Ignore,
                                    Formatting = Newtonsoft.Json.Formatting.Indented,
                                    DateFormatString = "yyyy-dd-MM HH:mm:ss"
                                };

                                // The user is read from the "user" field, then given the token and
                                // the plain password before SaveSecureUser stores it.
                                APIRepository.Instance.UserObject = JsonConvert.DeserializeObject<Models.User>(loginResponse["user"].ToString(), jsonSettings);
                                APIRepository.Instance.UserObject.token = APIRepository.Instance.Token;
                                APIRepository.Instance.UserObject.Password = password;

                                UserRepository.Instance.SaveSecureUser(APIRepository.Instance.UserObject);

                                User user = APIRepository.Instance.UserObject;

                                byte[] imageBytesArray = new byte[0];

                                if (bitmap != null)
                                {
                                    MemoryStream stream = new MemoryStream();
                                    // Quality 100 gives JPEG bytes at maximum quality from the
                                    // already resized bitmap.
                                    bitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                                    imageBytesArray = stream.ToArray();
                                }

                                JObject responseUpdateProfile = await APIRepository.Instance.UpdateProfile(user, imageBytesArray);

                                // Navigation happens only when the profile update returns a
                                // response. In both cases the task continues to the final block,
                                // which hides the progress dialog.
                                if (responseUpdateProfile != null)
                                {
                                    MainActivity.Instance.RunOnUiThread(() =>
                                    {
                                        MainActivity.Instance.LoadFragment(new RadioFragment());
                                        MainActivity.Instance.SetupMenuUi();
                                    });
                                }
                                MainActivity.Instance.RunOnUiThread(() => RegisterButton.Enabled = true);
                            }
                        }

                    }
                    else
                    {
                        // Reached when the register call returns null.
                        Helpers.AlertHelperClass.ShowAlert(base.Activity, base.GetString(Resource.String.alert_error_title), base.GetString(Resource.String.alert_error_generic_message), "Ok", null, null, null);
                    }

                }
                catch (System.Exception ex)
                {
                    // Any exception from the three API calls or from parsing ends here. Execution
                    // then continues to the final block.
                    System.Console.WriteLine(ex.Message);
                    Helpers.AlertHelperClass.ShowAlert(base.Activity, base.GetString(Resource.String.alert_error_title), base.GetString(Resource.String.alert_error_generic_message), "Ok", null, null, null);
                }

                // Reached after a completed login, after a null register response and after an
                // exception, but not after the early returns above.
                MainActivity.Instance.RunOnUiThread(() =>
                {
                    RegisterButton.Enabled = true;
                    MainActivity.Instance.HideProgressDialog();
                });
            });
        }

        /// <summary>
        /// Opens the same image picker as the pick-image icon, using the same request code.
        /// </summary>
        public void PickAvatar()
        {
            var helper = new ImageHelper(this.Activity);
            var intent = helper.OpenImagePicker(ImageHelper.REQUEST_PICK_IMAGE);
            if (intent != null)
            {
                StartActivityForResult(Intent.CreateChooser(intent, "Kies een afbeelding"), ImageHelper.REQUEST_PICK_IMAGE);
            }
        }

        /// <summary>
        /// Both branches load the file behind the result's URI, scale it to fit within 900 by 900,
        /// rotate it if needed, and keep it in bitmap. The circular preview is loaded by Glide from
        /// the file path, not from that bitmap.
        /// </summary>
        public override void OnActivityResult(int requestCode, Android.App.Result resultCode, Intent data)
        {
            int maxHeight = 900;
            int maxWidth = 900;
            // A cancelled picker or camera leaves the chosen photo unchanged.
            if (resultCode != Android.App.Result.Ok)
                return;
            if (requestCode == ImageHelper.REQUEST_PICK_IMAGE)
            {
                try
                {
                    // For picker results the URI comes from the returned intent; for camera
                    // results it comes from cameraHelper instead.
                    var uri = data.Data;
                    var path = ImageFilePath.GetPath(this.Activity.ApplicationContext, uri);

                    var file = new Java.IO.File(path);
                    bitmap = BitmapHelpers.LoadAndResizeBitmap(file.Path, maxWidth, maxHeight);


                    if (bitmap != null)
                    {
                        bitmap = BitmapHelpers.rotateImageIfRequired(this.Activity, bitmap, uri, path);

                        this.Activity.RunOnUiThread(() =>
                        {
                            ImageView iv_avatar = View.FindViewById<ImageView>(Resource.Id.iv_avatar);
                            iv_avatar.Visibility = ViewStates.Visible;
                            Com.Bumptech.Glide.Glide.With(this).Load(path).Apply(Com.Bumptech.Glide.Request.RequestOptions.CircleCropTransform()).Into(iv_avatar);
                        });
                    }
                }
                catch (System.Exception ex)
                {
                    // Only the picker branch catches errors: it logs the error and shows a generic
                    // alert.
                    Android.Util.Log.Debug(Tag, ex.Message);
                    AlertHelperClass.ShowAlert(this.Activity, "Oeps!", "Er is iets fout gegaan", "OK", null, null, null);
                }
            }
            else if (requestCode == CameraHelper.REQUEST_CAMERA_IMAGE)
            {
                // The camera result carries no data URI here; the helper supplies the location it
                // set up for the capture.
                var uri = cameraHelper.GetUri();

                var path = ImageFilePath.GetPath(this.Activity.ApplicationContext, uri);

                var file = new Java.IO.File(path);
                bitmap = BitmapHelpers.LoadAndResizeBitmap(file.Path, maxWidth, maxHeight);

                if (bitmap != null)
                {
                    bitmap = BitmapHelpers.rotateImageIfRequired(this.Activity, bitmap, uri, path);

                    this.Activity.RunOnUiThread(() =>
                    {
                        ImageView iv_avatar = View.FindViewById<ImageView>(Resource.Id.iv_avatar);
                        iv_avatar.Visibility = ViewStates.Visible;
                        Com.Bumptech.Glide.Glide.With(this).Load(path).Apply(Com.Bumptech.Glide.Request.RequestOptions.CircleCropTransform()).Into(iv_avatar);
                    });
                }
            }
        }
    }
}
