/*
 * Fixed screen size in pixels, 800 by 600, used for random star placement.
 */
namespace StarMusic
{
    static class Screen
    {
        public const int Width = 800;
        public const int Height = 600;
    }
}
