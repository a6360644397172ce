/*
 * Draws one portrait and one point count for each kid, in 320-pixel columns along y = 650 of the
 * 720-pixel-high screen.
 */
using BarrelCombat.Scenes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BarrelCombat.GameObjects
{
    /// <summary>
    /// Each kid's portrait and points, along the bottom of the screen.
    /// </summary>
    public class ScoreBoard
    {
        public ScoreBoard(BattleScene scene)
        {
            Scene = scene;
        }

        public BattleScene Scene { get; private set; }
        public SpriteFont Font { get; set; }
        public Texture2D[] Textures { get; } = new Texture2D[4];

        public void Draw(SpriteBatch spriteBatch)
        {
            // Kid i uses portrait i of the four, and the count is drawn 70 px to the right in the
            // kid's colour. For example, kid 2 gets its portrait at (680, 650) and its text at
            // (750, 665).
            for (int i = 0; i < Scene.Kids.Count; i++)
            {
                var position = new Vector2(40 + i * 320, 650);
                spriteBatch.Draw(Textures[i], position, Color.White);
                spriteBatch.DrawString(Font, Scene.Kids[i].Points.ToString(), position + new Vector2(70, 15), Scene.Kids[i].Color);
            }
        }
    }
}
