using Android.Content;

namespace PrilaTra.Droid.Helpers
{
    /// <summary>
    /// The file path behind an image URI; null when the URI names no file.
    /// </summary>
    public static class ImageFilePath
    {
        public static string GetPath(Context context, Android.Net.Uri uri)
        {
            if (uri != null && uri.Scheme == "file")
            {
                return uri.Path;
            }
            return null;
        }
    }
}
