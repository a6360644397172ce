/*
 * Starts the game and runs it until it exits.
 */
namespace BarrelCombat
{
    public static class Program
    {
        public static void Main()
        {
            new BarrelCombatGame().Run();
        }
    }
}
