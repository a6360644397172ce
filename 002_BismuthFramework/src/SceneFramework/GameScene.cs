using Microsoft.Xna.Framework;

namespace Bismuth.Framework.SceneFramework
{
    /// <summary>
    /// A scene joins its SceneManager when it is made; the manager finds it by its class name.
    /// </summary>
    public abstract class GameScene
    {
        protected GameScene(SceneManager sceneManager)
        {
            sceneManager.Add(this);
        }

        public virtual void LoadContent()
        {
        }

        public virtual void Initialize()
        {
        }

        public virtual void Update(GameTime gameTime)
        {
        }

        public virtual void Draw(GameTime gameTime)
        {
        }
    }
}
