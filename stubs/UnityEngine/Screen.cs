// Stand-in for Unity's Screen (engine stand-in): a portrait 1080x1920 screen the host may resize.
namespace UnityEngine
{
    /// <summary>
    /// A fixed portrait screen whose size changes only through SetResolution, which ignores the
    /// fullscreen argument that Unity applies.
    /// </summary>
    public enum ScreenOrientation
    {
        Portrait = 1
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }

        public override string ToString()
        {
            return width + " x " + height + " @ " + refreshRate + "Hz";
        }
    }

    public static class Screen
    {
        private static int s_Width = 1080;
        private static int s_Height = 1920;

        public static int width
        {
            get { return s_Width; }
        }

        public static int height
        {
            get { return s_Height; }
        }

        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;

        public static Resolution currentResolution
        {
            get
            {
                Resolution r = new Resolution();
                r.width = s_Width;
                r.height = s_Height;
                r.refreshRate = 60;
                return r;
            }
        }

        public static Resolution[] resolutions
        {
            get { return new Resolution[] { currentResolution }; }
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            s_Width = width;
            s_Height = height;
        }
    }
}
