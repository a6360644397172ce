using System.Collections.Generic;
using Bismuth.Framework.Physics;

namespace BarrelCombat.GameObjects
{
    /// <summary>
    /// The objects that a ninja rope's hook can catch: chain links, barrels and kids.
    /// </summary>
    public class HookPointCollection : List<PhysicsObject>
    {
    }
}
