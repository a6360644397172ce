/*
 * Shows a still help image. LoadContent loads the background and the scene input. Update returns
 * to the title scene with a fade when Quit is pressed. Draw clears to black and draws the
 * background at the top left.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bismuth.Framework.SceneFramework;
using Bismuth.Framework;
using Bismuth.Framework.Physics;
using BarrelCombat.GameObjects;
using BarrelCombat.Collision;
using Bismuth.Framework.Particles;
using Microsoft.Xna.Framework.Audio;
using BarrelCombat.SceneTransitions;

namespace BarrelCombat.Scenes
{
    public class HelpScene : GameScene
    {
        public BarrelCombatGame Game { get; private set; }
        public Texture2D Background { get; set; }
        public SceneInput Input { get; set; }

        public HelpScene(BarrelCombatGame game) : base(game.SceneManager)
        {
            Game = game;
        }

        public override void LoadContent()
        {
            Background = Game.Content.Load<Texture2D>("Textures/HelpMenu");
            // Registers both MenuInput and SceneInput, but loads only SceneInput here.
            XmlContentManager xmlContent = new XmlContentManager(Game.Content, typeof(MenuInput), typeof(SceneInput));
            Input = xmlContent.Load<SceneInput>("Input/Input", "SceneInput");
        }

        public override void Update(GameTime gameTime)
        {
            if (Input.Quit.IsPressedOnce) {
                // Unlike BattleScene's Quit, this does not reinitialize the title scene before
                // changing to it.
                Game.SceneManager.ChangeScene("TitleScene", new FadeSceneTransition(Game));
            }
        }

        public override void Draw(GameTime gameTime)
        {
            Game.GraphicsDevice.Clear(Color.Black);
            Game.SpriteBatch.Begin();
            Game.SpriteBatch.Draw(Background, Vector2.Zero, Color.White);
            Game.SpriteBatch.End();
        }
    }
}
