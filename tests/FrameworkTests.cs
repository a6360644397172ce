/*
 * xUnit tests of the framework: input actions run through the stub Game's standard-input loop,
 * input mappings saved and loaded, the XML content cache, tile rounding and its text converter,
 * bounding-circle tests, primitive batching, particle emission, the physics simulator and the
 * pool. The physics tests make bodies with Ball and advance them with Step, one 1/60 s frame per
 * call, so their expected numbers can be worked out by hand.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using BarrelCombat;
using BarrelCombat.Collision;
using Bismuth.Framework;
using Bismuth.Framework.Input;
using Bismuth.Framework.Mathematics;
using Bismuth.Framework.Particles;
using Bismuth.Framework.Physics;
using Bismuth.Framework.Physics.Shapes;
using Bismuth.Framework.TileMapFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Tests
{
    public class FrameworkTests
    {
        /// <summary>
        /// One 1/60 s frame, the same step the stub's Game.Run uses, so gravity given per frame
        /// squared applies exactly once per Update.
        /// </summary>
        private static readonly GameTime Frame = new GameTime(TimeSpan.FromSeconds(1 / 60.0));

        public class Mapping : IInputMapping
        {
            public ActionInput Jump { get; set; }
        }

        /// <summary>
        /// Updates the input manager and only then reads Jump, recording one "IsPressed
        /// IsPressedOnce" entry per frame.
        /// </summary>
        private class InputGame : Game
        {
            private readonly InputManager _inputManager = new InputManager();
            public ActionInput Jump { get; } = new ActionInput(Keys.Space, Keys.W);
            public List<string> Seen { get; } = new List<string>();

            protected override void Update(GameTime gameTime)
            {
                _inputManager.Update(gameTime);
                Seen.Add(Jump.IsPressed + " " + Jump.IsPressedOnce);
            }
        }

        /// <summary>
        /// Counts Spawn calls so the emitter test can see how many particles each Update made.
        /// </summary>
        private class CountingEffect : IParticleEffect
        {
            public int Spawned { get; private set; }

            public void Spawn(ParticleEmitter emitter)
            {
                Spawned++;
            }
        }

        /// <summary>
        /// PreviousPosition must equal Position to start at rest; left at zero, a ball at x = 100
        /// would begin with a velocity of 100 / (1/60) = 6000 pixels per second.
        /// </summary>
        private static PhysicsObject Ball(float x, float y, float mass)
        {
            var ball = new PhysicsObject { Position = new Vector2(x, y), Mass = mass, Shape = new CircleShape(10) };
            ball.PreviousPosition = ball.Position;
            return ball;
        }

        private static void Step(PhysicsSimulator simulator, int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                simulator.Update(Frame);
            }
        }

        /// <summary>
        /// Each argument is one frame of held keys: a new press gives True True, holding Space,
        /// switching to W and releasing Space keep it pressed but not once, the empty line releases
        /// everything, and W then counts as a fresh press.
        /// </summary>
        [Fact]
        public void AnActionIsPressedOnceOnlyWhenItGoesFromReleasedToPressed()
        {
            var game = new InputGame();
            Play.Run(game, "Space", "Space", "Space W", "W", "", "W");

            Assert.Equal(new[] { "True True", "True False", "True False", "True False", "False False", "True True" }, game.Seen);
        }

        [Fact]
        public void InputMappingsLoadAsDefaultsFromAMissingFileAndRoundTripThroughSave()
        {
            var inputManager = new InputManager();
            // Deleting the new temp file leaves a path that does not exist, so the first Load
            // returns defaults, where Jump is null.
            string file = Path.GetTempFileName();
            File.Delete(file);

            Assert.Null(inputManager.Load<Mapping>(file).Jump);
            inputManager.Save(new Mapping { Jump = new ActionInput(Keys.Space) { GamePad2 = new[] { Buttons.A } } }, file);
            Mapping loaded = inputManager.Load<Mapping>(file);
            Assert.Equal(new[] { Keys.Space }, loaded.Jump.Keyboard);
            Assert.Equal(new[] { Buttons.A }, loaded.Jump.GamePad2);
        }

        [Fact]
        public void XmlContentIsLoadedByNameAndEachFileReadOnce()
        {
            // Standard output is captured because the test counts on one printed line per file
            // read; three loads from one file must leave a single line.
            var xmlContent = new XmlContentManager(new ContentManager { RootDirectory = "Content" }, typeof(MenuInput), typeof(SceneInput));
            var output = new StringWriter();
            Console.SetOut(output);

            MenuInput menuInput = xmlContent.Load<MenuInput>("Input/Input", "MenuInput");
            Assert.Equal(new[] { Keys.Enter }, menuInput.Select.Keyboard);
            Assert.Same(menuInput, xmlContent.Load<MenuInput>("Input/Input", "MenuInput"));
            Assert.Equal(new[] { Keys.Escape }, xmlContent.Load<SceneInput>("Input/Input", "SceneInput").Quit.Keyboard);
            Assert.Single(output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries));
            // An unknown entry name in a file that exists gives KeyNotFoundException, while an
            // unknown file gives FileNotFoundException.
            Assert.Throws<KeyNotFoundException>(() => xmlContent.Load<MenuInput>("Input/Input", "Missing"));
            Assert.Throws<FileNotFoundException>(() => xmlContent.Load<MenuInput>("Missing", "MenuInput"));
        }

        [Fact]
        public void TileVectorsRoundToTilesAndConvertFromText()
        {
            // A value right on a border, 32 with 16-pixel tiles, gives tile 1 on Floor and tile 2
            // on Ceiling.
            Assert.Equal(1, TileVector.RoundToTile(32, 16, RoundMode.Floor));
            Assert.Equal(2, TileVector.RoundToTile(32, 16, RoundMode.Ceiling));
            Assert.Equal(-1, TileVector.RoundToTile(-5, 16, RoundMode.Ceiling));
            // Round returns a multiple of the tile size: 20 goes to 16 or 32, and -5 floors to
            // -16, not to 0.
            Assert.Equal(16, TileVector.Round(20, 16, RoundMode.Floor));
            Assert.Equal(-16, TileVector.Round(-5, 16, RoundMode.Floor));
            Assert.Equal(32, TileVector.Round(20, 16, RoundMode.Ceiling));

            TypeConverter converter = TypeDescriptor.GetConverter(typeof(TileVector));
            // The text form is "{x,y}", both ways.
            Assert.Equal(new TileVector(3, -4), converter.ConvertFrom("{3,-4}"));
            Assert.Equal("{3,-4}", converter.ConvertToString(new TileVector(3, -4)));
        }

        [Fact]
        public void BoundingCirclesTestPointsCirclesAndBoxesStrictly()
        {
            var circle = new BoundingCircle(new Vector2(0, 0), 10);

            // All tests are strict: a point at exactly the radius is outside, and circles 15 apart
            // intersect with radii 10 + 6 but not with 10 + 5.
            Assert.False(circle.Contains(new Vector2(10, 0)));
            Assert.True(circle.Intersects(new BoundingCircle(new Vector2(15, 0), 6)));
            Assert.False(circle.Intersects(new BoundingCircle(new Vector2(15, 0), 5)));
            // Beyond a corner only the corner counts, though the boxes around the two overlap.
            Assert.False(circle.Intersects(new BoundingBox2(new Vector2(8, 8), new Vector2(20, 20)), out Vector2? corner));
            // The nearest point of the box is its corner (8, 8), about 11.3 from the centre,
            // beyond the radius of 10, and it is returned through the out argument.
            Assert.Equal(new Vector2(8, 8), corner);
            // The box's nearest point is (9, 0), 9 from the centre, so it intersects; moved to x =
            // 10 it sits exactly on the radius and does not.
            Assert.True(circle.Intersects(new BoundingBox2(new Vector2(9, -20), new Vector2(20, 20))));
            Assert.False(circle.Intersects(new BoundingBox2(new Vector2(10, -20), new Vector2(20, 20))));
        }

        [Fact]
        public void PrimitiveBatchRendersWhatIsQueuedOnceAndSkipsABorderLikeItsFill()
        {
            var device = new GraphicsDevice { Viewport = new Viewport { Width = 320, Height = 240 } };
            var primitiveBatch = new PrimitiveBatch(device, 600);

            primitiveBatch.DrawRectangle(new Rectangle(0, 0, 10, 10), Color.White, Color.Red);
            primitiveBatch.DrawCircle(new Vector2(50, 50), 20, Color.White, Color.Red);
            primitiveBatch.Render();
            primitiveBatch.DrawRectangle(new Rectangle(0, 0, 10, 10), Color.Red, Color.Red);
            primitiveBatch.Render();

            // The device is never cleared, so its record holds both renders in order: the first
            // render's fills and borders in one triangle batch and one line batch, then only the 2
            // triangles of the second rectangle, whose border matches its fill and is skipped.
            Assert.Equal("TriangleList 32 LineList 36 TriangleList 2", device.ToString());

            // A split-screen viewport's corners map to the corners of clip space.
            var splitScreen = new PrimitiveBatch(new GraphicsDevice { Viewport = new Viewport { X = 320, Y = 240, Width = 320, Height = 240 } }, 6);
            // Reads the private field by name, so renaming _basicEffect breaks this test.
            var effect = (BasicEffect)typeof(PrimitiveBatch).GetField("_basicEffect", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(splitScreen);
            // With left 320 and right 640, M11 is 2/320 and M41 is 960 / -320 = -3, so x = 320
            // maps to 320 × 2/320 - 3 = -1.
            Assert.Equal(new Vector2(-1, 1), Vector2.Transform(new Vector2(320, 240), effect.Projection));
            Assert.Equal(new Vector2(1, -1), Vector2.Transform(new Vector2(640, 480), effect.Projection));
        }

        [Fact]
        public void AnEmitterCatchesUpOnALongFrameAndCarriesTheRest()
        {
            var effect = new CountingEffect();
            var emitter = new ParticleEmitter { ParticleEffect = effect, SpawnRate = 20, IsActive = true };

            // The counts fit one spawn per 20 ms with the remainder carried: 50 ms gives 2 and
            // leaves 10, and 10 + 15 = 25 gives a third; an inactive emitter spawns none.
            emitter.Update(new GameTime(TimeSpan.FromMilliseconds(50)));
            Assert.Equal(2, effect.Spawned);
            emitter.Update(new GameTime(TimeSpan.FromMilliseconds(15)));
            Assert.Equal(3, effect.Spawned);
            emitter.IsActive = false;
            emitter.Update(new GameTime(TimeSpan.FromMilliseconds(50)));
            Assert.Equal(3, effect.Spawned);
        }

        [Fact]
        public void ObjectsFallAndKeepTheVelocityTheyAreGiven()
        {
            // Gravity 0.5 adds 0.5 pixels per frame to each frame's movement: after 60 frames that
            // is 30 pixels per frame, 1800 per second, and the fall totals 0.5 × (1 + 2 + … + 60)
            // = 915.
            var simulator = new PhysicsSimulator(new Vector2(0, 0.5f));
            PhysicsObject falling = Ball(0, 0, 1), thrown = Ball(100, 0, 1), disabled = Ball(200, 0, 1);
            disabled.IsEnabled = false;
            simulator.Add(falling);
            simulator.Add(thrown);
            simulator.Add(disabled);
            thrown.Velocity = new Vector2(60, -900);
            // The force lasts one step: -5 per frame squared at mass 1 adds -5 pixels per frame,
            // -300 per second, to the -900 given.
            thrown.ApplyForce(new Vector2(0, -5));

            Step(simulator, 60);

            Assert.Equal(1800, falling.Velocity.Y, 1);
            Assert.Equal(915, falling.Position.Y, 1);
            Assert.Equal(60, thrown.Velocity.X, 1);
            Assert.Equal(1800 - 900 - 300, thrown.Velocity.Y, 1);
            Assert.Equal(new Vector2(200, 0), disabled.Position);
        }

        [Fact]
        public void LinksHoldTheirLengthUntilDisabled()
        {
            // The disabled anchor has an InverseMass of 0, so links never move it, and 20 passes
            // keep the stretch under a pixel.
            var simulator = new PhysicsSimulator(new Vector2(0, 0.5f)) { LinkIterations = 20 };
            PhysicsObject anchor = Ball(0, 0, 1);
            anchor.IsEnabled = false;
            var chain = new Chain(anchor, new Vector2(0, 100), 4);
            PhysicsObject weight = Ball(0, 100, 10);
            var link = new Link(chain.Last, weight);
            simulator.Add(chain);
            simulator.Add(weight);
            simulator.Add(link);

            Step(simulator, 120);
            Assert.InRange(Vector2.Distance(anchor.Position, weight.Position), 100, 101);
            Assert.Equal(new Vector2(0, 0), anchor.Position);

            link.IsEnabled = false;
            Step(simulator, 60);
            // Once the link is disabled, the weight falls freely for 60 frames, which the previous
            // test puts at about 915 pixels, well past 500.
            Assert.True(weight.Position.Y > 500);
        }

        [Fact]
        public void OverlappingMembersCollideEveryStepStartTouchingOnceAndArePushedApartByMass()
        {
            var simulator = new PhysicsSimulator(new Vector2(0, 0));
            var space = new CircleCollisionSpace();
            // Radius 10 each, so light and heavy, 15 apart, overlap by 5, and far touches neither.
            PhysicsObject light = Ball(0, 0, 1), heavy = Ball(15, 0, 3), far = Ball(100, 0, 1);
            var colliding = new List<(PhysicsObject, PhysicsObject)>();
            int collisions = 0;
            space.Colliding += (sender, e) => colliding.Add((e.A, e.B));
            space.Collision += (sender, e) => collisions++;
            foreach (PhysicsObject ball in new[] { light, heavy, far })
            {
                simulator.Add(ball);
                space.Add(ball);
                ball.CollisionSpaces.Add(space);
            }

            Step(simulator, 1);
            Assert.Equal(new[] { (light, heavy) }, colliding);
            // The overlap is split by inverse mass: light takes 1 / (1 + 1/3) = 0.75 of 5, moving
            // 3.75, and heavy takes 0.25, moving 1.25.
            Assert.Equal(-3.75f, light.Position.X, 3);
            Assert.Equal(16.25f, heavy.Position.X, 3);

            // Both positions are reset so the first step's push, kept as velocity by Verlet
            // integration, does not carry them apart.
            light.Position = light.PreviousPosition = new Vector2(10, 0);
            heavy.Position = heavy.PreviousPosition = new Vector2(20, 0);
            Step(simulator, 1);
            Assert.Equal(2, colliding.Count);
            // Colliding is raised on both steps, Collision only once, since on the second step the
            // pair was already touching.
            Assert.Equal(1, collisions);
        }

        [Fact]
        public void APoolGivesNothingWhenFullUntilAnItemIsReleased()
        {
            var pool = new Pool<Particle>(1);
            Particle particle = pool.Get();

            Assert.Null(pool.Get());
            pool.Release(particle);
            // With a size of 1 the pool is empty after one Get, and the released item is the one
            // handed out next.
            Assert.Same(particle, pool.Get());
        }
    }
}
