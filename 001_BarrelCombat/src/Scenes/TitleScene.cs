/*
 * Keeps a selection index over two menu items and moves it with the Up and Down bindings. On
 * Select it starts a battle or opens help, with a fade. The background, font and both sets of
 * bindings load in LoadContent, which must run before Update reads them. Update handles at most
 * one action per frame, and Quit is checked first.
 */
using BarrelCombat.SceneTransitions;
using Bismuth.Framework;
using Bismuth.Framework.SceneFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BarrelCombat.Scenes
{
    /// <summary>
    /// The menu that the game starts on, moved through with MenuInput; Quit ends the game.
    /// </summary>
    public class TitleScene : GameScene
    {
        /// <summary>
        /// Order matters, because Select treats index 0 as the battle and any other index as help.
        /// </summary>
        private static readonly string[] Items = { "Battle", "Help" };
        private int _selectedIndex;

        public TitleScene(BarrelCombatGame game) : base(game.SceneManager)
        {
            Game = game;
        }

        public BarrelCombatGame Game { get; private set; }
        public Texture2D Background { get; private set; }
        public SpriteFont Font { get; private set; }
        public MenuInput MenuInput { get; private set; }
        public SceneInput Input { get; private set; }

        public override void LoadContent()
        {
            Background = Game.Content.Load<Texture2D>("Textures/Title");
            Font = Game.Content.Load<SpriteFont>("Font");
            // Both binding sets come from the same Input/Input asset, picked out by the second
            // argument to Load.
            XmlContentManager xmlContent = new XmlContentManager(Game.Content, typeof(MenuInput), typeof(SceneInput));
            MenuInput = xmlContent.Load<MenuInput>("Input/Input", "MenuInput");
            Input = xmlContent.Load<SceneInput>("Input/Input", "SceneInput");
        }

        public override void Initialize()
        {
            // Initialize puts the cursor back on Battle.
            _selectedIndex = 0;
        }

        public override void Update(GameTime gameTime)
        {
            if (Input.Quit.IsPressedOnce)
            {
                Game.Exit();
            }
            else if (MenuInput.Up.IsPressedOnce && _selectedIndex > 0)
            {
                _selectedIndex--;
            }
            else if (MenuInput.Down.IsPressedOnce && _selectedIndex < Items.Length - 1)
            {
                _selectedIndex++;
            }
            else if (MenuInput.Select.IsPressedOnce)
            {
                if (_selectedIndex == 0)
                {
                    // The battle is reset before the switch, so the second half of the fade
                    // already draws a fresh battle.
                    Game.BattleScene.Initialize();
                    Game.SceneManager.ChangeScene("BattleScene", new FadeSceneTransition(Game));
                }
                else
                {
                    Game.SceneManager.ChangeScene("HelpScene", new FadeSceneTransition(Game));
                }
            }
        }

        public override void Draw(GameTime gameTime)
        {
            Game.GraphicsDevice.Clear(Color.Black);
            Game.SpriteBatch.Begin();
            Game.SpriteBatch.Draw(Background, Vector2.Zero, Color.White);
            for (int i = 0; i < Items.Length; i++)
            {
                // Items stack from y = 400 in 60-pixel rows at x = 580, and the selected one is
                // drawn yellow.
                Game.SpriteBatch.DrawString(Font, Items[i], new Vector2(580, 400 + i * 60), i == _selectedIndex ? Color.Yellow : Color.White);
            }
            Game.SpriteBatch.End();
        }
    }
}
