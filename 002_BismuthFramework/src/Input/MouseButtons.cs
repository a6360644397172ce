/*
 * Names the three mouse buttons that MouseStateExtensions can read.
 */
namespace Bismuth.Framework.Input
{
    public enum MouseButtons
    {
        Left,
        Right,
        Middle
    }
}
