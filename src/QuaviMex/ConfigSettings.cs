using QuaviMex.Objects;

namespace QuaviMex
{
    /// <summary>
    /// The toolbar colours of the pages.
    /// </summary>
    public static class ConfigSettings
    {
        public static readonly GenericColor DarkBlueColor = new GenericColor(28, 136, 188);
        public static readonly GenericColor DarkGreyColor = new GenericColor(64, 64, 64);
    }

    /// <summary>
    /// Camera modes, used as the camera's request code.
    /// </summary>
    public static class ViewMode
    {
        public const int faceDetection = 231;
    }
}

namespace QuaviMex.Objects
{
    public class GenericColor
    {
        public int R { get; set; }
        public int G { get; set; }
        public int B { get; set; }

        public GenericColor(int r, int g, int b)
        {
            R = r;
            G = g;
            B = b;
        }
    }
}
