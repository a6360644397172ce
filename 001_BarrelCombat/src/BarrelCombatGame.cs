/*
 * Sets up a 1280 by 720 window. LoadContent builds the sprite batch, the sound, the scene manager
 * and the scenes, then opens on the title scene. Each frame reads input first, then updates sound
 * and the current scene, and draws through the scene manager.
 */
using BarrelCombat.Scenes;
using Bismuth.Framework;
using Bismuth.Framework.Input;
using Bismuth.Framework.SceneFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BarrelCombat
{
    public class BarrelCombatGame : Game
    {
        private readonly InputManager _inputManager = new InputManager();

        public BarrelCombatGame()
        {
            var graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
        }

        public SceneManager SceneManager { get; private set; }
        public SoundManager SoundManager { get; private set; }
        public SpriteBatch SpriteBatch { get; private set; }
        public TitleScene TitleScene { get; private set; }
        public BattleScene BattleScene { get; private set; }

        protected override void LoadContent()
        {
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            SoundManager = new SoundManager("Content/Audio/BarrelCombat.xgs", "Content/Audio/Wave Bank.xwb", "Content/Audio/Sound Bank.xsb");
            SceneManager = new SceneManager();
            TitleScene = new TitleScene(this);
            // Scenes are built after SceneManager is set, because their constructors take
            // Game.SceneManager. The help scene object is not kept here and is reached by name
            // through ChangeScene.
            BattleScene = new BattleScene(this);
            new HelpScene(this);
            // Content is loaded before the first scene change, because TitleScene.Update reads the
            // bindings that its LoadContent loads.
            SceneManager.LoadContent();
            SceneManager.ChangeScene("TitleScene", null);
        }

        protected override void Update(GameTime gameTime)
        {
            // The ActionInputs read the state that the input manager takes here.
            _inputManager.Update(gameTime);
            SoundManager.Update();
            SceneManager.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            SceneManager.Draw(gameTime);
        }
    }
}
