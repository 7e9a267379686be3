/*
 * LoadAndResizeBitmap decodes the file twice: once for its bounds only, then at the chosen sample
 * size. rotateImageIfRequired reads the EXIF orientation from the file at path. It then returns
 * either the bitmap it was given or a rotated copy made by Rotate.
 */
using Android.Content;
using Android.Graphics;
using Android.Media;

namespace PrilaTra.Droid.Helpers
{
    /// <summary>
    /// Loads a photo scaled down to fit the given size, and turns it upright.
    /// </summary>
    public static class BitmapHelpers
    {
        public static Bitmap LoadAndResizeBitmap(string fileName, int width, int height)
        {
            // First only the size is read, to choose a power-of-two sample size that fits.
            BitmapFactory.Options options = new BitmapFactory.Options { InJustDecodeBounds = true };
            BitmapFactory.DecodeFile(fileName, options);

            int outHeight = options.OutHeight;
            int outWidth = options.OutWidth;
            int inSampleSize = 1;

            // Picks the smallest power of two that brings both sides within the target, using
            // integer division. A 4000x3000 photo with target 800x600 tries 1 (4000>800), 2
            // (2000>800) and 4 (1000>800), then stops at 8, which gives about 500x375. The result
            // can be up to half the target size on each side.
            while (outHeight / inSampleSize > height || outWidth / inSampleSize > width)
            {
                inSampleSize *= 2;
            }

            options.InSampleSize = inSampleSize;
            options.InJustDecodeBounds = false;
            return BitmapFactory.DecodeFile(fileName, options);
        }

        public static Bitmap rotateImageIfRequired(Context context, Bitmap bitmap, Android.Net.Uri uri, string path)
        {
            ExifInterface exif = new ExifInterface(path);
            // A file without an orientation tag gives OrientationNormal, which reaches the default
            // case.
            int orientation = exif.GetAttributeInt(ExifInterface.TagOrientation, ExifInterface.OrientationNormal);

            switch (orientation)
            {
                case ExifInterface.OrientationRotate90:
                    return Rotate(bitmap, 90);
                case ExifInterface.OrientationRotate180:
                    return Rotate(bitmap, 180);
                case ExifInterface.OrientationRotate270:
                    return Rotate(bitmap, 270);
                // Normal, missing and mirrored orientations all come here and return the same
                // bitmap unchanged.
                default:
                    return bitmap;
            }
        }

        private static Bitmap Rotate(Bitmap bitmap, int degrees)
        {
            Matrix matrix = new Matrix();
            matrix.PostRotate(degrees);
            // With filtering on, a new bitmap is made and the input one is left as it was; for 90
            // and 270 degrees the result's width and height are swapped.
            return Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
        }
    }
}
