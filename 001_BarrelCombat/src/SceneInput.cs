using Bismuth.Framework;
using Bismuth.Framework.Input;

namespace BarrelCombat
{
    /// <summary>
    /// The binding that leaves a scene, read from XML like MenuInput.
    /// </summary>
    public class SceneInput : XmlAsset
    {
        public ActionInput Quit { get; set; }
    }
}
