/*
 * Prepares an Android camera capture. ShowCameraIntent checks permissions and that a camera app
 * exists, makes a picture folder and an empty JPEG file, and returns an ImageCapture intent whose
 * output points at that file through a FileProvider URI. The caller starts the intent.
 * AddToFotoLibrary, LoadAndResizeBitmap and GetUri all work on the shared _file, so they must
 * follow a ShowCameraIntent call that returned non-null. _dir is likewise shared state, and
 * CreateImageFile reads it.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Android.Provider;
using Android.Util;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using Java.IO;
using Java.Text;
using Java.Util;

namespace PrilaTra.Droid.Helpers
{
    public class CameraHelper
    {
        static readonly string TAG = "CameraHelper";
        public static readonly int REQUEST_CAMERA = 0;
        public static readonly int REQUEST_CAMERA_IMAGE = 231;
        public static readonly int REQUEST_WRITE_STORAGE = 738;
        public static readonly int REQUEST_PICK_IMAGE = 422;
        private Context mContext;
        private Activity activity;
        public Java.IO.File _file;
        public Java.IO.File _dir;

        public CameraHelper(Context context, Activity activity)
        {
            this.mContext = context;
            this.activity = activity;
        }

        /// <summary>
        /// Returns null when a permission is missing (a request is started first), when no camera
        /// app is installed (an alert is shown), or when no file could be made.
        /// </summary>
        public Intent ShowCameraIntent(int requestcode = 231)
        {
            if (CheckPermissions())
            {
                if (IsThereAnAppToTakePictures())
                {
                    CreateDirectoryForPictures();
                    Intent intent = new Intent(MediaStore.ActionImageCapture);
                    _file = CreateImageFile();
                    if (_file != null)
                    {
                        // The authority is the package name plus .fileprovider and must match a
                        // FileProvider registered for the app, or GetUriForFile throws. A content
                        // URI lets the camera app write the file without raw file-path access.
                        Android.Net.Uri photoUri = AndroidX.Core.Content.FileProvider.GetUriForFile(mContext, mContext.PackageName + ".fileprovider", _file);
                        intent.PutExtra(MediaStore.ExtraOutput, photoUri);

                        return intent;
                    }
                }
                else
                {
                    AlertHelperClass.ShowAlert(activity, "Waarschuwing", "Er is geen app gevonden om foto's mee te maken, u kunt geen gebruik maken van deze functionaliteit", "Ok");
                }
            }

            return null;
        }

        public bool CheckPermissions()
        {
            if (ContextCompat.CheckSelfPermission(mContext, Android.Manifest.Permission.Camera) != Permission.Granted || ContextCompat.CheckSelfPermission(mContext, Android.Manifest.Permission.WriteExternalStorage) != Permission.Granted || ContextCompat.CheckSelfPermission(mContext, Android.Manifest.Permission.ReadExternalStorage) != Permission.Granted)
            {
                // Asks for all three permissions even if only one is missing. The answer arrives
                // later in the activity's permission callback with request code REQUEST_CAMERA
                // (0), so this returns false now and the caller has to try again after a grant.
                ActivityCompat.RequestPermissions(activity, new[] { Android.Manifest.Permission.WriteExternalStorage, Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.Camera }, REQUEST_CAMERA);

                return false;
            }
            else
            {
                Log.Info(TAG, "CAMERA permission has already been granted. Displaying camera preview.");
                return true;
            }
        }

        public bool IsThereAnAppToTakePictures()
        {
            Intent intent = new Intent(MediaStore.ActionImageCapture);
            // MatchDefaultOnly keeps only activities that accept the default category, which are
            // the ones an implicit start would reach. An empty list means no camera app.
            var availableActivities = mContext.PackageManager.QueryIntentActivities(intent, PackageInfoFlags.MatchDefaultOnly);
            return availableActivities != null && availableActivities.Count > 0;
        }

        public void CreateDirectoryForPictures()
        {
            // Sets the shared _dir to a CameraAppDemo folder in the public Pictures directory.
            // Mkdirs also creates any missing parent folders.
            _dir = new Java.IO.File(Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryPictures), "CameraAppDemo");
            if (!_dir.Exists())
            {
                _dir.Mkdirs();
            }
        }
        public void AddToFotoLibrary()
        {
            Intent mediaScanIntent = new Intent(Intent.ActionMediaScannerScanFile);
            // Broadcasts a scan of _file so the new photo shows up in the gallery. _file must
            // already be set by ShowCameraIntent.
            Android.Net.Uri contentUri = Android.Net.Uri.FromFile(_file);
            mediaScanIntent.SetData(contentUri);
            mContext.SendBroadcast(mediaScanIntent);
        }

        public Bitmap LoadAndResizeBitmap(int height = 900, int width = 900)
        {
            // BitmapHelpers receives width before height, although this method takes height first.
            // The result is then rotated using the file's URI and path.
            Bitmap bitmap = BitmapHelpers.LoadAndResizeBitmap(_file.Path, width, height);
            if (bitmap != null)
            {
                Log.Info(TAG, "Bitmap != null");
                Android.Net.Uri uri = Android.Net.Uri.FromFile(_file);
                bitmap = BitmapHelpers.rotateImageIfRequired(mContext, bitmap, uri, _file.Path);
            }

            return bitmap;
        }

        public Android.Net.Uri GetUri()
        {
            return Android.Net.Uri.FromFile(_file);
        }

        public Java.IO.File CreateImageFile()
        {
            string timeStamp = new SimpleDateFormat("yyyyMMdd_HHmmss", Locale.Default).Format(new Date());
            string imageFileName = "IMG_" + timeStamp + "_";

            // With _dir still null, CreateTempFile uses the system temp directory, so
            // CreateDirectoryForPictures must run first. CreateTempFile adds random digits to give
            // names like IMG_<timestamp>_<digits>.jpg, so two photos taken in the same second get
            // different files.
            Java.IO.File imageFile = Java.IO.File.CreateTempFile(imageFileName, ".jpg", _dir);
            return imageFile;
        }
    }
}
