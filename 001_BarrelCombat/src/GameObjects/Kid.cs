/*
 * Controls one player's round physics body, which walks by applying forces from its input, fires
 * or releases a rope, and respawns after falling off the bottom. Update runs in one of two modes
 * chosen by IsEnabled. While disabled, it only waits for the rope button to respawn the kid. While
 * enabled, it handles the spawn spin, the facing, the fall check and the walk forces. A fall costs
 * points and sets IsDead, and Draw then shows the help texture in place of the sprite. AddToScene
 * registers the kid with the scene's simulator and collision spaces, so those must already exist
 * when it is called.
 */
using System;
using Bismuth.Framework;
using Bismuth.Framework.Physics;
using Bismuth.Framework.Physics.Shapes;
using Microsoft.Xna.Framework.Input;
using BarrelCombat.Scenes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Bismuth.Framework.Particles;

namespace BarrelCombat.GameObjects
{
    public class Kid : PhysicsObject
    {
        /// <summary>
        /// Static, so every kid draws its respawn side from this one generator.
        /// </summary>
        private static Random _random = new Random();
        /// <summary>
        /// IsDead is set by a fall and cleared at respawn, and it decides what Draw shows.
        /// IsSpawning lasts from respawn until the upward launch slows.
        /// </summary>
        public bool IsDead, IsSpawning;

        /// <summary>
        /// Static, so the one texture loaded by BattleScene serves every kid. Update also uses its
        /// width to clamp a fallen kid's X.
        /// </summary>
        public static Texture2D HelpTexture {get; set;}
        public PlayerInput Input { get; set; }
        public NinjaRope NinjaRope { get; private set; }
        public BattleScene Scene { get; private set; }
        public Texture2D HookedTexture { get; set; }
        public Texture2D UnhookedTexture { get; set; }
        public Color Color { get; set; }
        public ParticleEmitter ParticleEmitter { get; set; }
        public float SpawnCounter { get; set; }
        public int Points { get; set; }

        public Kid(BattleScene scene)
        {
            Scene = scene;
            Mass = 10;
            Shape = new CircleShape(20);
            // Runs after Mass and Shape are assigned above.
            ComputeMomentOfInertia();
            NinjaRope = new NinjaRope(this);

            ParticleEmitter = new ParticleEmitter();
            ParticleEmitter.SpawnRate = 20;
        }

        public void AddToScene(BattleScene scene)
        {
            scene.PhysicsSimulator.Add(this);
            // The kid lists both spaces in its own CollisionSpaces but joins only
            // KidCollisionSpace as a member. BattleScene's Colliding handlers for both spaces
            // treat a kid and barrel pair.
            CollisionSpaces.Add(scene.BarrelCollisionSpace);
            CollisionSpaces.Add(scene.KidCollisionSpace);
            scene.KidCollisionSpace.Add(this);
            NinjaRope.AddToScene(scene);

            scene.HookPoints.Add(this);
        }

        public void Update(GameTime gameTime)
        {
            float walkForce = 8;
            float verticalWalkForce = 2;

            // The emitter is updated and moved before the IsEnabled check, so it follows the kid
            // even while the kid is disabled.
            ParticleEmitter.Update(gameTime);
            ParticleEmitter.Position = Position;

            if (IsEnabled) {

                if (IsSpawning){
                    ParticleEmitter.IsActive = true;
                    RotationVelocity = 20;
                    // Spawning ends once Velocity.Y rises above -300. The respawn launch starts at
                    // -900, so this happens as the upward speed drops below 300.
                    if(Velocity.Y > -300){IsSpawning = false;}
                }else{
                    // Emits only when the squared speed exceeds 800000, which is a speed above
                    // about 894.
                    ParticleEmitter.IsActive = Velocity.LengthSquared() > 800000;
                    if (NinjaRope.IsHooked)
                    {
                        Vector2 v = Position - NinjaRope.Chain.Last.Position;
                        // Faces away from the rope's last chain link, offset by 0.5 rad. With the
                        // link straight above, v is (0, d), atan2 gives pi/2, and the rotation is
                        // about 1.07.
                        Rotation = (float)Math.Atan2(v.Y, v.X) - 0.5f;
                    }
                    else
                    {
                        RotationVelocity = 20;
                    }
                }

                // The !IsDead guard makes the penalty apply once per fall.
                if (Position.Y > 1000 && !IsDead)
                {
                    
                    if (Points > 0) { Points -= 50; } 
                    // 30 points becomes -20 and is then clamped to 0, while 0 points stays 0.
                    if (Points < 0) { Points = 0; }
                    Scene.Game.SoundManager.GetCue("Figurfaldernedforneden").Play();
                    IsEnabled = false;
                    NinjaRope.Unhook();
                    SpawnCounter = 300;
                    IsDead = true;

                    // Draw centres the help texture on X, so X is clamped to keep it fully on
                    // screen. With a texture 200 wide, an X of -40 becomes 100.
                    float helpWidth = HelpTexture.Width * 0.5f;
                    if (Position.X < helpWidth) { Position.X = helpWidth; }
                    if (Position.X >Scene.Game.GraphicsDevice.Viewport.Width - helpWidth) { Position.X = Scene.Game.GraphicsDevice.Viewport.Width - helpWidth; }
                }
            }
            else
            {
                // A disabled kid respawns only on a fresh rope press. The return skips the forces
                // and the rope update.
                if (Input.ShootNinjaRope.IsPressedOnce) 
                {
                    // x is 100 or the viewport width minus 100, with even odds, and y is 900.
                    Vector2 position = new Vector2(_random.Next(2) == 0 ? 100 : Scene.Game.GraphicsDevice.Viewport.Width - 100, 900);
                    Position = position; 
                    PreviousPosition = position;
                    Velocity = new Vector2(0, -900); 
                    IsDead = false;
                    IsEnabled = true;
                    IsSpawning = true;
                    Scene.Game.SoundManager.GetCue("Spawn").Play();
                }
                return;
            }

            // The horizontal force is 8 and the vertical force is 2, and opposite keys cancel out.
            if (Input.Left.IsPressed) { ApplyForce(new Vector2(-walkForce, 0)); }
            if (Input.Right.IsPressed) { ApplyForce(new Vector2(walkForce, 0)); }
            if (Input.Up.IsPressed) { ApplyForce(new Vector2(0, -verticalWalkForce)); }
            if (Input.Down.IsPressed) { ApplyForce(new Vector2(0, verticalWalkForce)); }

            // One button toggles the rope, releasing it when hooked and shooting it otherwise.
            if (Input.ShootNinjaRope.IsPressedOnce) {
                if (NinjaRope.IsHooked) { NinjaRope.Unhook(); }
                else { NinjaRope.Shoot(); }
            }

            NinjaRope.Update(gameTime);
        }

        public void Draw(PrimitiveBatch primitiveBatch)
        {
            // The cast assumes Shape is still the CircleShape set in the constructor.
            CircleShape circleShape = (CircleShape)Shape;
            // Draws a red outline with a half-transparent red fill at the collision radius, then
            // draws the rope.
            primitiveBatch.DrawCircle(Position, circleShape.Radius, Color.Red, new Color(Color.Red, 0.5f));
            NinjaRope.Draw(primitiveBatch);
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            // There are three states. A live, enabled kid draws its rope and sprite. A dead kid
            // draws the help texture. A disabled kid that is not dead, as before the first spawn,
            // draws nothing.
            if (!IsDead) {
                if (IsEnabled)
                {
                    //Draw rope
                    NinjaRope.Draw(spriteBatch);

                    //Draw player
                    if (NinjaRope.IsHooked) { Vector2 origin = new Vector2(HookedTexture.Width, HookedTexture.Height) * 0.5f; spriteBatch.Draw(HookedTexture, Position, null, Color.White, Rotation, origin, 1, SpriteEffects.None, 1); }
                    else{ Vector2 origin = new Vector2(UnhookedTexture.Width, UnhookedTexture.Height) * 0.5f; spriteBatch.Draw(UnhookedTexture, Position, null, Color.White, Rotation, origin, 1, SpriteEffects.None, 1); } 
                }
            }
            else
            {
                // The origin is at the bottom centre, so the texture's bottom edge sits at y 720,
                // centred on X.
                Vector2 origin = new Vector2(HelpTexture.Width * 0.5f, HelpTexture.Height);
                spriteBatch.Draw(HelpTexture, new Vector2(Position.X, 720), null, Color.White, 0, origin, 1, SpriteEffects.None, 1);
            }
        }
    }
}
