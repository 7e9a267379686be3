using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Util;
using AndroidX.Core.Content;
using PrilaTra.Repositories;
using Xamarin.Auth;

namespace PrilaTra.Droid.Helpers
{
    public class ImageHelper
    {
        Context mContext;
        public static readonly int REQUEST_READ_STORAGE = 738;
        public static readonly int REQUEST_PICK_IMAGE = 422;

        public ImageHelper(Context context)
        {
            this.mContext = context;
        }

        /// <summary>
        /// When read permission is missing, this requests it with code 738 and returns null. The
        /// caller must open the picker again after the permission result.
        /// </summary>
        public Intent OpenImagePicker(int requestCode)
        {
            if (ContextCompat.CheckSelfPermission(mContext, Android.Manifest.Permission.ReadExternalStorage) != Android.Content.PM.Permission.Granted)
            {
                AndroidX.Core.App.ActivityCompat.RequestPermissions((Activity)mContext, new[] { Android.Manifest.Permission.ReadExternalStorage }, REQUEST_READ_STORAGE);

                return null;
            }

            Intent intent = new Intent();

            intent.SetType("image/*");
            intent.SetAction(Intent.ActionGetContent);
            // Lets the receiving app read the URI it returns.
            intent.SetFlags(ActivityFlags.GrantReadUriPermission);

            return intent;
        }
    }
}
