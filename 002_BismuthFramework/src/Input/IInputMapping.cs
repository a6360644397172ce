namespace Bismuth.Framework.Input
{
    /// <summary>
    /// A caller's set of ActionInputs, saved and loaded as XML by InputManager.
    /// </summary>
    public interface IInputMapping
    {
    }
}
