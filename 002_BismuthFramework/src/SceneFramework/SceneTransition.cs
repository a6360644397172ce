using Microsoft.Xna.Framework;

namespace Bismuth.Framework.SceneFramework
{
    /// <summary>
    /// Draws the change from one scene to the next; no scene is updated until Update says it is over.
    /// </summary>
    public abstract class SceneTransition
    {
        public GameScene From { get; internal set; }
        public GameScene To { get; internal set; }

        public abstract bool Update(GameTime gameTime);

        public abstract void Draw(GameTime gameTime);
    }
}
