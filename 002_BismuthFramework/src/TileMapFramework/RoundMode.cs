/*
 * Chooses whether rounding to a tile goes down or up.
 */
namespace Bismuth.Framework.TileMapFramework
{
    public enum RoundMode
    {
        Floor,
        Ceiling
    }
}
