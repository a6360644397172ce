using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

// The games of these tests share the console and the input state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs a game on a script of input lines and the actions between them, and gives the lines it printed, but
    /// for the content files it reports loading.
    /// </summary>
    public class Play : TextReader
    {
        private readonly Queue<object> _steps;

        private Play(object[] steps)
        {
            _steps = new Queue<object>(steps);
        }

        public static string[] Run(Microsoft.Xna.Framework.Game game, params object[] script)
        {
            var output = new StringWriter();
            Console.SetOut(output);
            Console.SetIn(new Play(script));
            game.Run();
            return output.ToString().Split('\n').Where(l => !l.StartsWith("Loading")).ToArray();
        }

        public override string ReadLine()
        {
            while (_steps.Count > 0 && _steps.Peek() is Action)
            {
                ((Action)_steps.Dequeue())();
            }
            return (string)(_steps.Count > 0 ? _steps.Dequeue() : null);
        }
    }
}
