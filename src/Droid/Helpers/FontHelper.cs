/*
 * Loads Typeface objects once and reuses them through a lazily created, process-wide FontCache
 * keyed by a name the caller chooses. The two GetFont overloads share that cache: one loads from a
 * font resource, the other from an asset path. Both return null when loading throws. GetBorder
 * builds a rounded, outlined background drawable.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using AndroidX.Core.Content;
using AndroidX.Core.Content.Resources;
using Java.Util;

namespace PrilaTra.Droid.Helpers
{
    public static class FontHelper
    {
        /// <summary>
        /// Wraps a Java HashMap from name to Typeface. Get creates the single Instance on first
        /// use, and every caller then shares it.
        /// </summary>
        private class FontCache
        {
            public static FontCache Instance;

            private HashMap fontCache;

            public FontCache()
            {
                this.fontCache = new HashMap();
            }//end constructor

            public static FontCache Get()
            {
                if (Instance == null)
                {
                    Instance = new FontCache();
                }

                return Instance;
            }//end get

            public Typeface GetFontFromCache(String name)
            {
                try
                {
                    // A missing name gives null from the map. A stored value that is not a
                    // Typeface makes the cast throw, and that case also returns null.
                    Typeface typeface = (Typeface)fontCache.Get(name);
                    return typeface;
                }
                catch (Exception e)
                {
                    return null;
                }
            }//end

            public void PutFont(String name, Typeface typeface)
            {
                fontCache.Put(name, typeface);
            }//end
        }//end

        /// <summary>
        /// The name is only the cache key. A later call with the same name returns the cached font
        /// even if a different resource id is passed.
        /// </summary>
        public static Typeface GetFont(String name, int resource, Context context)
        {
            Typeface typeface = FontCache.Get().GetFontFromCache(name);
            if (typeface == null)
            {
                try
                {
                    typeface = ResourcesCompat.GetFont(context, resource);
                    FontCache.Get().PutFont(name, typeface);
                }
                catch (Exception e)
                {
                    return null;
                }
            }

            return typeface;
        }//end

        public static Typeface GetFont(String name, Context context)
        {
            Typeface typeface = FontCache.Get().GetFontFromCache(name);
            if (typeface == null)
            {
                try
                {
                    // Here name is both the cache key and the asset path that gets loaded, so the
                    // two always agree for this overload.
                    typeface = Typeface.CreateFromAsset(context.Assets, name);
                }
                catch (Exception e)
                {
                    return null;
                }

                FontCache.Get().PutFont(name, typeface);
            }

            return typeface;
        }//end

        public static GradientDrawable GetBorder(Color backgroundColor, int borderWidth, Color borderColor, float cornerRadius)
        {
            // Only the corner radius is converted from dp to pixels, using MainActivity.Instance's
            // display metrics; for example, 8 dp at density 2.0 gives 16 px. borderWidth is used
            // as raw pixels.
            float radius = TypedValue.ApplyDimension(ComplexUnitType.Dip, cornerRadius, MainActivity.Instance.Resources.DisplayMetrics);

            GradientDrawable gradientDrawable = new GradientDrawable();
            gradientDrawable.SetCornerRadius(radius);
            gradientDrawable.SetColor(backgroundColor);
            gradientDrawable.SetStroke(borderWidth, borderColor);

            return gradientDrawable;
        }
    }
}
