using Android.Text;
using Android.Widget;

namespace Core
{
    public static class TextViewHelper
    {
        /// <summary>
        /// Shows the HTML as formatted text; the mode flag exists only from API 24.
        /// </summary>
        public static void SetHtmlText(TextView textView, string html)
        {
            if (Android.OS.Build.VersionCodes.N <= Android.OS.Build.VERSION.SdkInt)
            {
                textView.TextFormatted = Html.FromHtml(html ?? "", FromHtmlOptions.ModeLegacy);
            }
            else
            {
                textView.TextFormatted = Html.FromHtml(html ?? "");
            }
        }
    }
}
