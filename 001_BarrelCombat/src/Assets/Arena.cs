/*
 * Holds the chains and the barrels that hang from them, and joins them to a battle scene.
 * AddToScene hands the chains, each barrel and its BarrelToChain link to the scene's physics
 * simulator and fills the scene's hook points. After that, Update only sets each barrel's rotation
 * from where the simulator has moved it, and Draw paints every chain and the enabled barrels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BarrelCombat.GameObjects;
using BarrelCombat.Scenes;
using Bismuth.Framework.Physics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BarrelCombat.Assets
{
    /// <summary>
    /// The barrels, each hanging from a fixed anchor on a chain.
    /// </summary>
    public class Arena
    {
        public Texture2D ChainTexture { get; set; }
        public List<Chain> Chains { get; } = new List<Chain>();
        public List<Barrel> Barrels { get; } = new List<Barrel>();

        public void AddToScene(BattleScene scene)
        {
            foreach (Chain chain in Chains)
            {
                scene.PhysicsSimulator.Add(chain);
                // Every object along a chain becomes a hook point, so a ninja rope can catch a
                // chain anywhere on it, not only at a barrel.
                scene.HookPoints.AddRange(chain.Objects);
            }

            foreach (Barrel barrel in Barrels)
            {
                scene.PhysicsSimulator.Add(barrel);
                scene.PhysicsSimulator.Add(barrel.BarrelToChain);
                scene.BarrelCollisionSpace.Add(barrel);
                barrel.CollisionSpaces.Add(scene.BarrelCollisionSpace);
                barrel.CollisionSpaces.Add(scene.KidCollisionSpace);
                scene.HookPoints.Add(barrel);
            }
        }

        /// <summary>
        /// Turns each barrel so that its top faces the chain that it hangs from.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            foreach (Barrel barrel in Barrels)
            {
                // Delta runs from the chain's last object down to the barrel, and Atan2(-X, Y) is
                // zero when the barrel hangs straight below. For example, delta (0, 40) gives
                // rotation 0, and delta (40, 0) gives -π/2.
                Vector2 delta = barrel.Position - barrel.BarrelToChain.A.Position;
                barrel.Rotation = (float)Math.Atan2(-delta.X, delta.Y);
            }
        }

        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            foreach (Chain chain in Chains)
            {
                NinjaRope.DrawLinks(spriteBatch, chain.Links, ChainTexture);
            }

            // A destroyed barrel stays in the list but is no longer drawn, while its chain still
            // is.
            foreach (Barrel barrel in Barrels.Where(b => b.IsEnabled))
            {
                var origin = new Vector2(barrel.Texture.Width, barrel.Texture.Height) * 0.5f;
                spriteBatch.Draw(barrel.Texture, barrel.Position, null, Color.White, barrel.Rotation, origin, 1, SpriteEffects.None, 0);
            }
        }
    }
}
