/*
 * Converts between dp and px using the display density. It also reads the theme's action bar
 * height, upper-cases a first letter, and attaches date pickers to text fields.
 */
using Android.Content;
using Android.Widget;
using AndroidX.AppCompat.App;
using System;
using System.Globalization;

namespace PrilaTra.Droid.Helpers
{
    public static class AndroidHelper
    {
        /// <summary>
        /// Multiplies by the density; for example, 16 dp at density 2.0 gives 32 px.
        /// </summary>
        public static float pxFromDp(Context context, float dp)
        {
            return dp * context.Resources.DisplayMetrics.Density;
        }

        public static float dpFromPx(Context context, float px)
        {
            return px / context.Resources.DisplayMetrics.Density;
        }

        public static int GetActionBarSize(Context context)
        {
            // The typed array must be recycled after it is read. A missing attribute yields the
            // default of 0.
            var styledAttributes = context.Theme.ObtainStyledAttributes(new[] { Android.Resource.Attribute.ActionBarSize });
            var result = (int)styledAttributes.GetDimension(0, 0);
            styledAttributes.Recycle();

            return result;
        }

        /// <summary>
        /// "abc" becomes "Abc"; a null or empty string gives an empty string, not null.
        /// </summary>
        public static string FirstCharToUpper(string s)
        {
            if (string.IsNullOrEmpty(s))
            {
                return string.Empty;
            }
            return char.ToUpper(s[0]) + s.Substring(1);
        }

        public static void SetDatePicker(Context mContext, EditText editText, string initialValue, string format)
        {
            var accurateCurrentLocal = mContext.Resources.Configuration.Locale;
            // Sets the default locale for the whole process, not only for this picker.
            Java.Util.Locale.Default = accurateCurrentLocal;

            DateTime date;

            if (string.IsNullOrEmpty(initialValue))
            {
                date = DateTime.Today;
            }
            else
            {
                // Throws if initialValue does not match format exactly under the invariant
                // culture.
                date = DateTime.ParseExact(initialValue, format, CultureInfo.InvariantCulture);
            }

            // Not focusable, to block typing while taps still open the picker; the date is meant
            // to come only from the picker.
            editText.Focusable = false;
            // The start date is captured once, so reopening the picker starts at the initial date,
            // not at the last one chosen.
            editText.Click += delegate {
                Android.App.DatePickerDialog dialog = new Android.App.DatePickerDialog(mContext, (object sender, Android.App.DatePickerDialog.DateSetEventArgs e) => {
                    editText.Text = e.Date.ToString(format);
                }, date.Year, date.Month - 1, date.Day);

                dialog.Show();
            };
        }

        /// <summary>
        /// Reads the field's current text once, at setup, and falls back to today when it does not
        /// parse. This overload leaves the field focusable.
        /// </summary>
        public static void SetDatePicker(Context mContext, EditText editText, string format)
        {
            var accurateCurrentLocal = mContext.Resources.Configuration.Locale;
            Java.Util.Locale.Default = accurateCurrentLocal;

            DateTime date;
            try
            {
                string value = editText.Text;
                date = DateTime.ParseExact(value, format, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                date = DateTime.Today;
            }

            editText.Click += delegate {
                Android.App.DatePickerDialog dialog = new Android.App.DatePickerDialog(mContext, (object sender, Android.App.DatePickerDialog.DateSetEventArgs e) => {
                    editText.Text = e.Date.ToString(format);
                }, date.Year, date.Month - 1, date.Day);

                dialog.Show();
            };
        }
    }
}
