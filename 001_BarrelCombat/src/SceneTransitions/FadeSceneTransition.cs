/*
 * Update adds each frame's time and reports the transition finished once 0.5 s have passed. Draw
 * paints the scene that matches the elapsed time, then stretches a black overlay over the whole
 * screen whose alpha peaks at the midpoint.
 */
using System;
using Bismuth.Framework.SceneFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BarrelCombat.SceneTransitions
{
    /// <summary>
    /// Fades the old scene to black, then the new one in from black, in half a second.
    /// </summary>
    public class FadeSceneTransition : SceneTransition
    {
        private const float Duration = 0.5f;
        /// <summary>
        /// _time is never reset, so each scene change needs a new transition object, as TitleScene
        /// creates.
        /// </summary>
        private float _time;

        public FadeSceneTransition(BarrelCombatGame game)
        {
            Game = game;
        }

        public BarrelCombatGame Game { get; private set; }

        public override bool Update(GameTime gameTime)
        {
            _time += (float)gameTime.ElapsedGameTime.TotalSeconds;
            return _time >= Duration;
        }

        public override void Draw(GameTime gameTime)
        {
            const float half = Duration / 2;
            (_time < half ? From : To).Draw(gameTime);
            // Alpha is 1 - |t - 0.25| / 0.25: it is 0 at t = 0, 1 at t = 0.25 and 0.5 at t =
            // 0.375.
            var black = new Color(0, 0, 0, 1 - Math.Abs(_time - half) / half);
            Game.SpriteBatch.Begin();
            Game.SpriteBatch.Draw(Game.BattleScene.PixelTexture, new Rectangle(0, 0, 1280, 720), null, black, 0, Vector2.Zero, SpriteEffects.None, 0);
            Game.SpriteBatch.End();
        }
    }
}
