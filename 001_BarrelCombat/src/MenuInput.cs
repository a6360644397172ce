/*
 * Holds three action inputs, Select, Up and Down, and loads as an XML asset.
 */
using Bismuth.Framework;
using Bismuth.Framework.Input;

namespace BarrelCombat
{
    public class MenuInput : XmlAsset
    {
        public ActionInput Select { get; set; }
        public ActionInput Up { get; set; }
        public ActionInput Down { get; set; }
    }
}
