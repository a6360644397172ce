/*
 * Keeps the scenes that registered themselves on construction, loads all their content together,
 * and passes Update and Draw to the current scene, or to a running transition instead until it
 * reports that it is done.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;

namespace Bismuth.Framework.SceneFramework
{
    public class SceneManager
    {
        private readonly List<GameScene> _scenes = new List<GameScene>();
        private SceneTransition _transition;

        public GameScene CurrentScene { get; private set; }

        internal void Add(GameScene scene)
        {
            _scenes.Add(scene);
        }

        public void LoadContent()
        {
            foreach (GameScene scene in _scenes)
            {
                scene.LoadContent();
            }
        }

        /// <summary>
        /// Finds the scene by its class name and goes to it through the transition, or at once without one. The
        /// scene is not initialized here.
        /// </summary>
        public void ChangeScene(string name, SceneTransition transition)
        {
            // First throws InvalidOperationException when no scene has that class name; if two
            // share a name, the first registered wins.
            GameScene scene = _scenes.First(s => s.GetType().Name == name);
            if (transition != null)
            {
                // From is null on the first change, since CurrentScene starts unset.
                transition.From = CurrentScene;
                transition.To = scene;
            }
            // A null transition also cancels one that is still running.
            _transition = transition;
            // CurrentScene is already the target while a transition runs.
            CurrentScene = scene;
        }

        public void Update(GameTime gameTime)
        {
            if (_transition == null)
            {
                // ChangeScene must come first: CurrentScene starts null.
                CurrentScene.Update(gameTime);
            }
            else if (_transition.Update(gameTime))
            {
                // On the frame the transition ends, no scene is updated; the target's updates
                // begin on the next frame.
                _transition = null;
            }
        }

        public void Draw(GameTime gameTime)
        {
            if (_transition == null)
            {
                CurrentScene.Draw(gameTime);
            }
            else
            {
                _transition.Draw(gameTime);
            }
        }
    }
}
