/*
 * Drives a fresh BarrelCombatGame per test through Play.Run, whose script mixes input lines with
 * actions that poke game state between them, then checks the printed lines. Those lines include
 * draw output of the form "texture@x,y" and "cue" sound lines. The tests share the console, so
 * they run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BarrelCombat;
using BarrelCombat.GameObjects;
using Microsoft.Xna.Framework;
using Xunit;

namespace Tests
{
    public class GameTests
    {
        /// <summary>
        /// xUnit builds a new GameTests for each test, so every test starts from the title screen
        /// with its own game.
        /// </summary>
        private readonly BarrelCombatGame _game = new BarrelCombatGame();

        private Kid Kid1
        {
            get { return _game.BattleScene.Kid1; }
        }

        /// <summary>
        /// A bare lambda has no type and cannot go into the params object[] script. Do gives it the
        /// Action type so Play runs it before handing out the next line.
        /// </summary>
        private static Action Do(Action action)
        {
            return action;
        }

        /// <summary>
        /// Clears any horizontal velocity, so only the given vertical speed drives the kid.
        /// </summary>
        private static void Place(Kid kid, Vector2 position, float velocityY)
        {
            kid.IsEnabled = true;
            kid.Position = position;
            kid.Velocity = new Vector2(0, velocityY);
        }

        [Fact]
        public void TheTitleLeadsToHelpAndBackAndQuitEndsTheGame()
        {
            string[] lines = Play.Run(_game, "Down", "Enter", "40", "Escape", "40", "Escape", "Enter");

            Assert.StartsWith("Textures/Title@0,0 \"Battle\"", lines[0]);
            Assert.Equal("Textures/HelpMenu@0,0", lines[2]);
            Assert.StartsWith("Textures/Title@0,0", lines[4]);
            // Play has already dropped "Loading" lines, so this counts only drawn frames and cues.
            Assert.Equal(6, lines.Count(l => l.Length > 0));
        }

        [Fact]
        public void AKidSpawnsOnItsKeyAndAFallCostsFiftyPointsButNeverGoesBelowZero()
        {
            int pointsAfterFirstFall = -1;
            // The fall is checked by setting points around it: 70 − 50 leaves 20, while 30 − 50 is
            // clamped to 0.
            string[] lines = Play.Run(_game, "Enter", "40", Do(() => Kid1.Points = 70), "Q", "120",
                Do(() => { pointsAfterFirstFall = Kid1.Points; Kid1.Points = 30; }), "Q", "120");

            Assert.Equal(2, lines.Count(l => l == "cue Spawn"));
            Assert.Equal(2, lines.Count(l => l == "cue Figurfaldernedforneden"));
            Assert.Contains(lines, l => l.Contains("Textures/Kid12@"));
            Assert.Contains("Textures/Help@", lines.Last(l => l.Length > 0));
            Assert.Equal(20, pointsAfterFirstFall);
            Assert.Equal(0, Kid1.Points);
        }

        [Fact]
        public void TheHookCatchesTheFirstHookPointItMeetsButNotItsOwnKid()
        {
            Play.Run(_game, "Enter", "40", Do(() =>
            {
                Place(Kid1, new Vector2(256, 600), 0);
                Kid1.Rotation = -(float)Math.PI / 2;
                Kid1.NinjaRope.Shoot();
            }), "20");

            Assert.True(Kid1.NinjaRope.IsHooked);
            // The first link's A end must be the barrel, not Kid1, which the hook passes over.
            Assert.Same(_game.BattleScene.Arena.Barrels[0], Kid1.NinjaRope.Chain.Links[0].A);
        }

        [Fact]
        public void OnlyFastHitsCostBarrelsHealthAndPayWithABonusOnceBrokenAndKidsThatMeetSayAuch()
        {
            Barrel barrel = null;
            var seen = new List<(int Health, int Points)>();
            // Hit is built before barrel is set, but the lambda reads barrel only when it runs,
            // after the earlier action has filled it in.
            Action Hit(float speed) => () => Place(Kid1, barrel.Position + new Vector2(0, 58), -speed);
            Action record = () => seen.Add((barrel.HealthPoints, Kid1.Points));
            string[] lines = Play.Run(_game, "Enter", "40", Do(() => barrel = _game.BattleScene.Arena.Barrels[0]),
                Hit(100), "", record, Hit(1000), "", record, Do(() => barrel.HealthPoints = 1), Hit(1000), "",
                Do(() => Place(_game.BattleScene.Kid2, new Vector2(600, 600), 0)), Do(() => Place(_game.BattleScene.Kid3, new Vector2(620, 600), 0)), "");

            // The slow hit left (5000, 0), so Kid1's points after the fast hit equal the health it
            // cost. The third hit at the same speed should pay that damage again plus the 500
            // bonus.
            int damage = seen[1].Points;
            Assert.Equal((5000, 0), seen[0]);
            Assert.Equal(5000 - damage, seen[1].Health);
            Assert.Equal(2 * damage + 500, Kid1.Points);
            Assert.False(barrel.IsEnabled || barrel.BarrelToChain.IsEnabled);
            Assert.Contains(lines, l => l.Contains("\"" + damage + "\"@"));
            Assert.Contains("cue Toendederrammes", lines);
            Assert.Contains("cue Auch", lines);
        }

        [Fact]
        public void WithEveryBarrelBrokenTheBestKidWinsAfterThreeSecondsAndQuitGoesBackToTheTitle()
        {
            string[] lines = Play.Run(_game, "Enter", "40", Do(() =>
            {
                _game.BattleScene.Kid2.Points = 100;
                foreach (Barrel barrel in _game.BattleScene.Arena.Barrels)
                {
                    // 5000 matches the starting health seen in the hit test, so every barrel
                    // breaks.
                    barrel.TakeDamage(5000);
                }
            }), "170", "20", "Escape", "40", "Enter", "40");

            Assert.DoesNotContain("Textures/Win", lines[3]);
            Assert.Contains("Textures/Win2@320,180", lines[4]);
            Assert.Equal("cue Fastelavnsmedley stopped", lines[5]);
            Assert.StartsWith("Textures/Title@0,0", lines[7]);
            // After quitting to the title and starting again, all four barrels are drawn anew.
            Assert.Equal(4, lines[10].Split(' ').Count(d => d.StartsWith("Textures/Barrel@")));
        }
    }
}
