/*
 * Declares the Storyboard class, which has no members.
 */
namespace Bismuth.Framework.Storyboarding
{
    public class Storyboard
    {
    }
}
