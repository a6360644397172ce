using Bismuth.Framework;
using Bismuth.Framework.Input;

namespace BarrelCombat
{
    /// <summary>
    /// A player's bindings read from XML, like MenuInput.
    /// </summary>
    public class PlayerInput : XmlAsset
    {
        public ActionInput Left { get; set; }
        public ActionInput Right { get; set; }
        public ActionInput Up { get; set; }
        public ActionInput Down { get; set; }
        public ActionInput ShootNinjaRope { get; set; }
    }
}
