/*
 * Profile page for viewing and editing the signed-in user's name, email and photo. Once the
 * activity exists it wires the camera, gallery and save buttons; getUser then fetches the server
 * copy of the locally stored user and fills the fields and the avatar. Camera or gallery results
 * come back through OnActivityResult, which loads a resized bitmap into the bitmap field and shows
 * a preview of the chosen file. Saving checks the email, copies the fields into the user field,
 * and UpdateProfile sends the user together with the bitmap as JPEG bytes, reloading the user on
 * success. Saving therefore relies on getUser having filled the user field first.
 */
using System;
using Android.OS;
using AndroidX.Fragment.App;
using Android.Views;
using Newtonsoft.Json.Linq;
using PrilaTra.Models;
using System.IO;
using System.Threading.Tasks;
using QuaviMex;
using PrilaTra.Droid.Helpers;
using PrilaTra.Repositories;
using Android.App;
using Android.Graphics;
using Android.Content;
using Android.Net;
using Android.Provider;
using Java.IO;
using QuaviMex.Objects;
using FFImageLoading;
using FFImageLoading.Transformations;
using Android.Widget;
using Android.Util;
using Android.Runtime;
using PrilaTra.Droid.Fragments;
using Com.Bumptech.Glide;
using Com.Bumptech.Glide.Request;

namespace PrilaTra.Droid.Fragments
{
    public class ProfileFragment : BaseFragment
    {


        // MARK: - Properties

        private EditText emailInputField, tv_firstname, tv_lastname;
        private TextView tv_name;
        private Button logoutButton;
        private ImageView iv_camera, iv_pick_image, iv_profileimage;

        /// <summary>
        /// Null until a camera or gallery result yields an image; while it is null, saving uploads
        /// an empty byte array.
        /// </summary>
        private Bitmap bitmap;

        /// <summary>
        /// Filled by getUser from the server response and changed in place by the save handler.
        /// </summary>
        private User user;

        /// <summary>
        /// Kept after the camera intent is built, because the camera result branch reads the output
        /// location back from this same instance through GetUri.
        /// </summary>
        private CameraHelper cameraHelper;

        // MARK: - Lifecycle

        public override void OnCreate(Bundle savedInstanceState) 
        {
            base.OnCreate(savedInstanceState);

        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = this.LayoutInflater.Inflate(Resource.Layout.fragment_profile, container, false);

            this.tv_firstname = view.FindViewById<EditText>(Resource.Id.et_firstname);
            this.tv_lastname = view.FindViewById<EditText>(Resource.Id.et_lastname);
            this.emailInputField = view.FindViewById<EditText>(Resource.Id.et_email);
            this.iv_profileimage = view.FindViewById<ImageView>(Resource.Id.profileImageView);
            this.tv_name = view.FindViewById<TextView>(Resource.Id.name);
            this.logoutButton = view.FindViewById<Button>(Resource.Id.logout);
            this.iv_camera = view.FindViewById<ImageView>(Resource.Id.button_camera);
            this.iv_pick_image = view.FindViewById<ImageView>(Resource.Id.button_gallery);

            return view;
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);

            // Without a view the button fields were never found, so nothing is wired.
            if (View == null)
                return;

            cameraHelper = new CameraHelper(this.Context, MainActivity.Instance);
            
            iv_camera.Click += (sender, e) =>  {
                // A null intent starts nothing; otherwise a chooser is shown and the result comes
                // back to OnActivityResult under REQUEST_CAMERA_IMAGE.
                Intent intent = cameraHelper.ShowCameraIntent(ViewMode.faceDetection);
                if (intent != null)
                {
                    this.StartActivityForResult(Intent.CreateChooser(intent, "Kies een afbeelding"), CameraHelper.REQUEST_CAMERA_IMAGE);
                }
            };

            iv_pick_image.Click += (sender, e) =>  {
                ImageHelper imageHelper = new ImageHelper(this.Activity);
                // Same flow as the camera button, but the result comes back under
                // REQUEST_PICK_IMAGE and is read from the returned data URI.
                Intent intent = imageHelper.OpenImagePicker(ImageHelper.REQUEST_PICK_IMAGE);
                if (intent != null)
                {
                    this.StartActivityForResult(Intent.CreateChooser(intent, "Kies een afbeelding"), ImageHelper.REQUEST_PICK_IMAGE);
                }
            };

            // The save handler ignores its arguments, so nulls are passed.
            View.FindViewById<Button>(Resource.Id.btn_save).Click += (sender, e) => {this.SaveButton_TouchUpInside(null,null) ;};

            // Runs last, after every handler is attached, and fills the fields asynchronously.
            this.getUser();
            
        }

        // MARK: - Private functions

        private void UpdateProfile(Bitmap selectedProfilePicture)
        {
            
            MainActivity.Instance.ShowProgressDialog();

            // Runs off the UI thread; the progress dialog is hidden at the end whether the call
            // succeeds, fails or throws, because any exception is caught and shown as an alert.
            Task.Run(async () =>
            {

                try 
                { 
                    // Stays empty when no image was chosen, so the profile is sent without picture
                    // bytes.
                    byte[] bitmapData = new byte[0];
                    
                    if (bitmap != null)
                    {
                        var stream = new MemoryStream();
                        // Encodes the bitmap field as JPEG at quality 100 into memory before the
                        // upload.
                        bitmap.Compress(Bitmap.CompressFormat.Jpeg, 100, stream);
                        bitmapData = stream.ToArray();
                        
                    }

                    JObject response = await APIRepository.Instance.UpdateProfile(this.user, bitmapData);
                    
                    // A null response or any ErrorCode key counts as failure; a response without
                    // that key is treated as success.
                    if (response == null || response["ErrorCode"] != null)
                    {
                        AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.title_alert_error), GetString(Resource.String.msg_alert_error_default), "Ok");
                    }
                    else 
                    {
                        // On success the profile is fetched again so the screen shows the server's
                        // stored values, and then the menu is rebuilt.
                        this.getUser();
                        MainActivity.Instance.SetupMenuUi();
                    }
                }
                catch (System.Exception)
                {
                    AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.title_alert_error), GetString(Resource.String.msg_alert_error_default), "Ok");
                }

                MainActivity.Instance.RunOnUiThread(() => {
                    MainActivity.Instance.HideProgressDialog();
                });
            });
        }

        private void SaveButton_TouchUpInside(object sender, EventArgs e)
        {
            string firstName = tv_firstname.Text;
            
            string lastName = tv_lastname.Text;
            string email = emailInputField.Text;

            // Checked first, so a blank or whitespace-only email gets the wrong-email alert before
            // the format check runs.
            if (email.Trim() == "")
            {
                AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.title_alert_error), GetString(Resource.String.msg_alert_wrong_email), "Ok");
                return;
            }

            // A non-blank address that fails EmailValidator gets the same alert.
            if (!EmailValidator.IsValidEmailId(email))
            {
                AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.title_alert_error), GetString(Resource.String.msg_alert_wrong_email), "Ok");
                return;
            }

            // Without a loaded profile there is nothing to save.
            if (user == null)
            {
                AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.title_alert_error), GetString(Resource.String.msg_alert_error_default), "Ok");
                return;
            }

            // The loaded user is changed in place and the whole object is then sent, so any other
            // fields keep the values from the last getUser.
            user.first_name = firstName;
            user.last_name = lastName;
            user.user_email = email;
            

            UpdateProfile(this.bitmap);
        }

        private void getUser()
        {
            MainActivity.Instance.ShowProgressDialog();

            // Asks the server for the locally stored user's id; if no user is stored, this throws
            // inside the try, the error alert is shown and the dialog hidden.
            Task.Run(async () =>
            {

                try
                {
                    // Only the ID of the stored user is used here; every other value comes from
                    // the server response.
                    JObject response = await APIRepository.Instance.GetUser(UserRepository.Instance.getUser().ID);

                    // A response without a user key shows the error alert and hides the dialog
                    // here, because the early return skips the hide at the end.
                    if (response["user"] == null)
                    {
                        AlertHelperClass.ShowAlert(Activity,GetString(Resource.String.title_alert_error),GetString(Resource.String.msg_alert_error_default),"Ok");
                        MainActivity.Instance.RunOnUiThread(() =>
                        {
                            MainActivity.Instance.HideProgressDialog();
                        });
                        return;
                    }

                    // Deserializes the user node into the shared field that the save handler later
                    // edits.
                    user = response["user"].ToObject<User>();

                    if (user != null)
                    {

                        MainActivity.Instance.RunOnUiThread(() =>
                        {
                            // Name rule: first name 'X' and last name 'Y' give 'X Y', while an
                            // empty first name falls back to display_name whatever the last name
                            // is.
                            if (!String.IsNullOrEmpty(user.first_name))
                            {
                                tv_name.Text = user.first_name + " " + user.last_name;
                            }
                            else
                            {
                                tv_name.Text = user.display_name;
                            }

                            tv_firstname.Text = user.first_name;
                            tv_lastname.Text = user.last_name;
                            emailInputField.Text = user.user_email;
                             
                        });


                        // The avatar is loaded from profile_picture as a circle with memory-only
                        // caching, on the UI thread like the field updates.
                        MainActivity.Instance.RunOnUiThread(() =>
                        {
                            ImageService.Instance.LoadUrl(user.profile_picture)
                            .WithCache(FFImageLoading.Cache.CacheType.Memory)
                            .Transform(new CircleTransformation())
                            .Into(iv_profileimage);
                        });
                    }

                }
                catch (System.Exception)
                {
                    AlertHelperClass.ShowAlert(Activity, GetString(Resource.String.title_alert_error), GetString(Resource.String.msg_alert_error_default), "Ok");
                }


                MainActivity.Instance.RunOnUiThread(() =>
                {
                    MainActivity.Instance.HideProgressDialog();
                });
            });
        }
        
        /// <summary>
        /// Public entry point that opens the same gallery chooser as the gallery button, so its
        /// result is handled by the REQUEST_PICK_IMAGE branch.
        /// </summary>
        public void PickAvatar()
        {
            ImageHelper imageHelper = new ImageHelper(this.Activity);
            Intent intent = imageHelper.OpenImagePicker(ImageHelper.REQUEST_PICK_IMAGE);
            if (intent != null)
            {
                this.StartActivityForResult(Intent.CreateChooser(intent, "Kies een afbeelding"), ImageHelper.REQUEST_PICK_IMAGE);
            }
        }

        // MARK: - Required methods

        public override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            // Both bounds are 1024 and are passed to LoadAndResizeBitmap in this order.
            int maxWidthHeight = 1024;
            int maxWidthHeightForPreview = 1024;
            // A cancelled or failed picker leaves the current bitmap and preview untouched.
            if (resultCode != Result.Ok)
                return;

            if (requestCode == ImageHelper.REQUEST_PICK_IMAGE)
            {
                try
                {
                    // The content URI is turned into a file path so the bitmap can be loaded from
                    // disk.
                    Android.Net.Uri path = data.Data;
                    string selectedImagePath = ImageFilePath.GetPath(Activity.ApplicationContext, path);
                    var picturefile = new Java.IO.File(selectedImagePath);

                    this.bitmap = BitmapHelpers.LoadAndResizeBitmap(picturefile.Path, maxWidthHeightForPreview, maxWidthHeight);

                    // If loading yields no bitmap, the field stays null and no preview is shown,
                    // so a later save sends no image bytes.
                    if (bitmap != null)
                    {

                        // Rotation is given both the URI and the path, and its result replaces the
                        // field that UpdateProfile compresses.
                        this.bitmap = BitmapHelpers.rotateImageIfRequired(this.Activity, this.bitmap, path, selectedImagePath);

                        // Glide draws the preview straight from the file path with a circle crop,
                        // not from the processed bitmap.
                        this.Activity.RunOnUiThread(() => {
                                this.iv_profileimage.Visibility = ViewStates.Visible;
                                Glide.With(this)
                                .Load(selectedImagePath)
                                .Apply(RequestOptions.CircleCropTransform())
                                .Into(this.iv_profileimage);
                                
                        });

                    }
                }
                catch (System.Exception exception)
                {
                    // Any failure in the pick branch is logged under the fragment's tag and shown
                    // as a generic alert.
                    Android.Util.Log.Debug(this.Tag, exception.Message);
                    AlertHelperClass.ShowAlert(Activity, "Oeps!", "Er is iets fout gegaan", "OK");
                }
                return;
            };

            if (requestCode == CameraHelper.REQUEST_CAMERA_IMAGE)
            {
                // For the camera result, the path comes from the helper's stored URI rather than
                // from data.
                var selectedImagePath = ImageFilePath.GetPath(Activity.ApplicationContext, cameraHelper.GetUri());
                var picturefile = new Java.IO.File(selectedImagePath);
                bitmap = BitmapHelpers.LoadAndResizeBitmap(picturefile.Path, maxWidthHeightForPreview, maxWidthHeight);

                if (bitmap != null)
                {

                    this.bitmap = BitmapHelpers.rotateImageIfRequired(this.Activity, this.bitmap, cameraHelper.GetUri(), selectedImagePath);

                    this.Activity.RunOnUiThread(() =>
                    {
                        this.iv_profileimage.Visibility = ViewStates.Visible;
                        Glide.With(this)
                        .Load(selectedImagePath)
                        .Apply(RequestOptions.CircleCropTransform())
                        .Into(this.iv_profileimage);
                    });

                }
                return;
            };
        }
    }


}
