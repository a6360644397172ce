/*
 * Exercises the framework's pieces without running a game. It saves a Controls mapping to a
 * temporary XML file and loads it back, prints TileVector rounding and text parsing, and tests a
 * BoundingCircle against a circle and a box. Finally it queues a rectangle and a circle on a
 * PrimitiveBatch over a 320 by 240 device and renders them.
 */
using System;
using System.ComponentModel;
using System.IO;
using Bismuth.Framework;
using Bismuth.Framework.Input;
using Bismuth.Framework.Mathematics;
using Bismuth.Framework.TileMapFramework;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bismuth.Example
{
    public class Controls : IInputMapping
    {
        public ActionInput Jump { get; set; }
    }

    public static class Program
    {
        public static void Main()
        {
            var inputManager = new InputManager();
            string file = Path.Combine(Path.GetTempPath(), "controls.xml");
            inputManager.Save(new Controls { Jump = new ActionInput(Keys.Space, Keys.W) }, file);
            Controls controls = inputManager.Load<Controls>(file);
            // The loaded Jump binding should list the two keys that were saved, Space and W.
            Console.WriteLine("Jump: " + string.Join(", ", controls.Jump.Keyboard));

            Console.WriteLine("Cell of (40, 70) in 16 px tiles: " + TileVector.FromVector(new Vector2(40, 70), 16, RoundMode.Floor));
            Console.WriteLine("70 rounded up to a tile: " + TileVector.Round(70, 16, RoundMode.Ceiling));
            // Text in the "{X,Y}" form that TileVector writes is read back through the converter
            // that TypeDescriptor finds for the type.
            Console.WriteLine("Read from text: " + TypeDescriptor.GetConverter(typeof(TileVector)).ConvertFrom("{3,4}"));

            var circle = new BoundingCircle(new Vector2(50, 50), 20);
            // The centres are 30 apart and the radii sum to 35, so the circles overlap and this
            // prints True.
            Console.WriteLine("Meets the circle: " + circle.Intersects(new BoundingCircle(new Vector2(80, 50), 15)));
            Console.WriteLine("Meets the box: " + circle.Intersects(new BoundingBox2(new Vector2(65, 65), new Vector2(100, 100))));

            var device = new GraphicsDevice { Viewport = new Viewport { Width = 320, Height = 240 } };
            var primitiveBatch = new PrimitiveBatch(device, 600);
            primitiveBatch.DrawRectangle(new Rectangle(10, 10, 100, 50), Color.White, Color.Red);
            primitiveBatch.DrawCircle(new Vector2(200, 120), 40, Color.White, Color.Black);
            primitiveBatch.Render();
            Console.WriteLine("Rendered: " + device);
        }
    }
}
