/*
 * Runs a match between four kids and the arena's barrels. LoadContent creates the textures,
 * collision spaces, physics simulator, arena and kids in player order. Initialize resets the kids,
 * barrels and end state and starts the music. Update advances the physics, arena, kids and
 * particles until three seconds after no barrel has health left, then freezes the match. Scoring
 * comes from the collision spaces' Colliding events, which call TakeDammage to turn a kid's speed
 * into barrel damage and points, while Collision events only play sounds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Bismuth.Framework.SceneFramework;
using BarrelCombat.GameObjects;
using Bismuth.Framework;
using BarrelCombat.Assets;
using Bismuth.Framework.Physics;
using BarrelCombat.Collision;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Bismuth.Framework.Particles;
using Microsoft.Xna.Framework.Audio;
using BarrelCombat.SceneTransitions;

namespace BarrelCombat.Scenes
{
    public class BattleScene : GameScene
    {
        /// <summary>
        /// Started in Initialize and kept so that Quit can stop it.
        /// </summary>
        private Cue _cue;
        public Texture2D PixelTexture;
        public CircleCollisionSpace BarrelCollisionSpace, KidCollisionSpace;

        public SceneInput Input { get; set; }
        private BasicParticleEffect _basicParticleEffect;
        private PointParticleEffect _pointParticleEffect;

        
        public BarrelCombatGame Game { get; private set; }
        public Arena Arena { get; set; }
        public PhysicsSimulator PhysicsSimulator { get; private set; }
        public HookPointCollection HookPoints { get; private set; }
        public Kid Kid1 { get; set; }
        public Kid Kid2 { get; set; }
        public Kid Kid3 { get; set; }
        public Kid Kid4 { get; set; }
        public Texture2D Background { get; private set; }
        public ScoreBoard ScoreBoard { get; private set; }
        /// <summary>
        /// Index i holds player i+1's win image. Draw indexes it with the position of a kid in
        /// Kids.
        /// </summary>
        private Texture2D[] _winnerTextures = new Texture2D[4];
        /// <summary>
        /// LoadContent fills this in player order 1 to 4, and Draw relies on that order.
        /// </summary>
        public List<Kid> Kids = new List<Kid>();

        
        /// <summary>
        /// Holds up to 300 particles and is handed to the basic particle effect in LoadContent.
        /// </summary>
        private Pool<Particle> _particlePool = new Pool<Particle>(300);
        /// <summary>
        /// Milliseconds counted once every barrel is down. Only Initialize resets it.
        /// </summary>
        private float _endTimer;
        private bool _hasGameEnded;

        public BattleScene(BarrelCombatGame game) : base(game.SceneManager)
        {
            Game = game;

            //Create generic white texture
            PixelTexture = new Texture2D(Game.GraphicsDevice, 1, 1, 1, TextureUsage.None, SurfaceFormat.Color);
            // A 1x1 white pixel that Draw stretches and tints to dim the screen when the game
            // ends.
            PixelTexture.SetData(new Color[] { Color.White });
        }

        public override void LoadContent()
        {
            //Sprites
            NinjaRope.HookTexture = Game.Content.Load<Texture2D>("Textures/Hook");
            // These rope textures are static and shared by every kid's rope.
            NinjaRope.RopeTexture1 = Game.Content.Load<Texture2D>("Textures/Rope1");
            NinjaRope.RopeTexture2 = Game.Content.Load<Texture2D>("Textures/Rope2");
            NinjaRope.RopeTexture3 = Game.Content.Load<Texture2D>("Textures/Rope3");

            ScoreBoard = new ScoreBoard(this);
            ScoreBoard.Font = Game.Content.Load<SpriteFont>("Font");
            ScoreBoard.Textures[0] = Game.Content.Load<Texture2D>("Textures/Po1");
            ScoreBoard.Textures[1] = Game.Content.Load<Texture2D>("Textures/Po2");
            ScoreBoard.Textures[2] = Game.Content.Load<Texture2D>("Textures/Po3");
            ScoreBoard.Textures[3] = Game.Content.Load<Texture2D>("Textures/Po4");

            _winnerTextures[0] = Game.Content.Load<Texture2D>("Textures/Win1");
            _winnerTextures[1] = Game.Content.Load<Texture2D>("Textures/Win2");
            _winnerTextures[2] = Game.Content.Load<Texture2D>("Textures/Win3");
            _winnerTextures[3] = Game.Content.Load<Texture2D>("Textures/Win4");

            //CollisionSpaces
            BarrelCollisionSpace = new CircleCollisionSpace();
            KidCollisionSpace = new CircleCollisionSpace();
            // The Collision handlers only play sounds, while the Colliding handlers award damage
            // and points.
            BarrelCollisionSpace.Collision += BarrelCollisionSpace_Collision;
            KidCollisionSpace.Collision += KidCollisionSpace_Collision;
            BarrelCollisionSpace.Colliding += BarrelCollisionSpace_Colliding;
            KidCollisionSpace.Colliding += KidCollisionSpace_Colliding;

            //PhysicsSimulator
            PhysicsSimulator = new PhysicsSimulator(new Vector2(0, 0.5f));
            PhysicsSimulator.LinkIterations = 20;

            //HookPoints
            HookPoints = new HookPointCollection();

            //Background
            Background = Game.Content.Load<Texture2D>("Textures/Background");
            
            //Help
            Kid.HelpTexture = Game.Content.Load<Texture2D>("Textures/Help");

            //Arena
            XmlContentManager xmlContent = new XmlContentManager(Game.Content, typeof(PlayerInput), typeof(ArenaAsset), typeof(BasicParticleEffectAsset), typeof(MenuInput), typeof(SceneInput));
            // The same manager later loads each kid's PlayerInput, which is why that type is
            // registered above.
            Arena = xmlContent.Load<Arena>("Arena", "Arena");
            Input = xmlContent.Load<SceneInput>("Input/Input", "SceneInput");
            _pointParticleEffect = new PointParticleEffect();
            _pointParticleEffect.Font = Game.Content.Load<SpriteFont>("Font");

            //Particle Effect
            _basicParticleEffect = xmlContent.Load<BasicParticleEffect>("ParticleEffects/ParticleEffects", "Basic");
            _basicParticleEffect.Pool = _particlePool;

            // Comes after the simulator, collision spaces and HookPoints are created. CreateKid
            // below also needs them through Kid.AddToScene.
            Arena.AddToScene(this);
            
            // The player index picks the texture names and the input section for each kid.
            Kid1 = CreateKid(xmlContent, 1, Color.LightBlue);
            Kid2 = CreateKid(xmlContent, 2, Color.Pink);
            Kid3 = CreateKid(xmlContent, 3, Color.LightGreen);
            Kid4 = CreateKid(xmlContent, 4, Color.Yellow);
            
            Kids.Add(Kid1);
            Kids.Add(Kid2);
            Kids.Add(Kid3);
            Kids.Add(Kid4);
        }

        public override void Initialize()
        {
            _hasGameEnded = false;
            _endTimer = 0;

            foreach (Kid kid in Kids){
                // Kids start disabled and scoreless, so each one waits for its rope button to
                // spawn.
                kid.IsEnabled = false;
                kid.NinjaRope.Unhook();
                kid.Points = 0;
            }

            foreach (Barrel b in Arena.Barrels){
                b.HealthPoints = 5000;
                b.IsEnabled = true;
                b.BarrelToChain.IsEnabled = true;
             }
         
            _cue = Game.SoundManager.GetCue("Fastelavnsmedley");
            _cue.Play();
        }
        
        private void BarrelCollisionSpace_Colliding(object sender, Bismuth.Framework.Physics.Collision.CollidingEventArgs e)
        {
            // In this space the kid comes as A and the barrel as B.
            if (e.A is Kid)
                TakeDammage((Kid)e.A, (Barrel)e.B);
        }

        private void KidCollisionSpace_Colliding(object sender, Bismuth.Framework.Physics.Collision.CollidingEventArgs e)
        {
            // The kid space reports the pair the other way round, with the barrel as A and the kid
            // as B. Kid to kid contacts therefore score nothing.
            if (e.A is Barrel)
                TakeDammage((Kid)e.B, (Barrel)e.A);
        }

        private void BarrelCollisionSpace_Collision(object sender, Bismuth.Framework.Physics.Collision.CollisionEventArgs e)
        {
            Game.SoundManager.GetCue("Toendederrammes").Play();
        }

        private void KidCollisionSpace_Collision(object sender, Bismuth.Framework.Physics.Collision.CollisionEventArgs e)
        {
            // A kid hitting a barrel plays the barrel sound. A kid hitting a kid plays the other
            // cue.
            if (e.A is Barrel)
                Game.SoundManager.GetCue("Toendederrammes").Play();
            else
                Game.SoundManager.GetCue("Auch").Play();
        }

        public void TakeDammage(Kid kid, Barrel barrel)
        {
            // The squared speed is scaled and truncated, then squared again. At speed 500: 250000
            // times 0.00002 gives 5, and squaring gives 25. Speeds below about 224 give 0 and
            // award nothing.
            int dammage = (int)(kid.Velocity.LengthSquared() * 0.00002f);

            if (dammage > 0)
            {
                dammage *= dammage;
                barrel.TakeDamage(dammage);
                
                // Destroying the barrel adds a 500 point bonus to the kid's points, and the popup
                // shows it too.
                if (barrel.HealthPoints <= 0) dammage += 500;

                kid.Points += dammage;
                _pointParticleEffect.Spawn(kid.Position, dammage);
            }
        }

        public Kid CreateKid(XmlContentManager xmlContent, int playerIndex, Color color)
        {
            Kid kid = new Kid(this);
            // Disabled until its player presses the rope button.
            kid.IsEnabled = false;

            kid.ParticleEmitter.ParticleEffect = _basicParticleEffect;

            kid.Color = color;
            // Player 3, for example, gets Textures/Kid3 when hooked and Textures/Kid32 when
            // unhooked.
            kid.HookedTexture = Game.Content.Load<Texture2D>(string.Format("Textures/Kid{0}", playerIndex));
            kid.UnhookedTexture = Game.Content.Load<Texture2D>(string.Format("Textures/Kid{0}2", playerIndex));
            kid.Input = xmlContent.Load<PlayerInput>("Input/PlayerInput", string.Format("Player{0}", playerIndex));
            
            kid.AddToScene(this);

            return kid;
        }

        public override void Update(GameTime gameTime)
        {
            // In milliseconds, so the 3000 below is three seconds.
            float deltaTime = (float)gameTime.ElapsedGameTime.TotalMilliseconds;

            if (Input.Quit.IsPressedOnce) {
                // The music stops at once and the title scene is reinitialized before the fade.
                // The rest of this frame's update still runs.
                _cue.Stop(AudioStopOptions.Immediate);
                Game.TitleScene.Initialize();
                Game.SceneManager.ChangeScene("TitleScene", new FadeSceneTransition(Game));
            }

            // The end countdown starts as soon as no barrel has positive health. If Arena.Barrels
            // were empty, Any would be false and the countdown would start at once.
            if (!Arena.Barrels.Any(b => b.HealthPoints > 0)){
                _endTimer += deltaTime;
                if (_endTimer > 3000) _hasGameEnded = true;
            }
            
            // Once the game has ended, physics, kids and particles stop, but Quit still works.
            if (!_hasGameEnded){
                PhysicsSimulator.Update(gameTime);
                Arena.Update(gameTime);
                foreach (Kid kid in Kids)
                    kid.Update(gameTime);
                _basicParticleEffect.Update(gameTime);
                _pointParticleEffect.Update(gameTime);
            }
        }

        public override void Draw(GameTime gameTime)
        {   
            Game.GraphicsDevice.Clear(Color.Black);

            

            // Draws into a fixed 1280x720 viewport and restores the saved one at the end.
            Viewport lastViewport = Game.GraphicsDevice.Viewport;
            Game.SpriteBatch.Begin();
            
            Viewport viewport = new Viewport();
            viewport.Width = 1280;
            viewport.Height = 720;
            Game.GraphicsDevice.Viewport = viewport;
            Game.SpriteBatch.Draw(Background, Vector2.Zero, Color.LightGray);

            Arena.Draw(gameTime, Game.SpriteBatch);
            
            _basicParticleEffect.Draw(gameTime, Game.SpriteBatch);
            
            foreach (Kid kid in Kids)
                kid.Draw(Game.SpriteBatch);

            _pointParticleEffect.Draw(gameTime, Game.SpriteBatch);

            if (_hasGameEnded)
            {
                // Dims the whole viewport with half-transparent black behind the winner image.
                Game.SpriteBatch.Draw(PixelTexture, new Rectangle(0, 0, viewport.Width, viewport.Height), null, new Color(0, 0, 0, 0.5f), 0, Vector2.Zero, SpriteEffects.None, 1);
                // The kid with the highest points wins, and its list index picks the matching Win
                // texture. This relies on Kids and _winnerTextures sharing the order player 1 to 4.
                // On a tie, the first kid in list order is chosen.
                int kidIndex = Kids.IndexOf(Kids.OrderByDescending(k => k.Points).First());
                // Centres the image in the viewport. A 400x200 image lands at (440, 260).
                Game.SpriteBatch.Draw(_winnerTextures[kidIndex], (new Vector2(Game.GraphicsDevice.Viewport.Width, Game.GraphicsDevice.Viewport.Height) - new Vector2(_winnerTextures[kidIndex].Width, _winnerTextures[kidIndex].Height)) * 0.5f, Color.White);
            }

            // The scoreboard is drawn last, so it stays above the dimming overlay.
            ScoreBoard.Draw(Game.SpriteBatch);
            
            Game.SpriteBatch.End();
            Game.GraphicsDevice.Viewport = lastViewport;
        }
    }
}
