/*
 * A kid's grappling hook. Shoot starts the hook flying from the kid along its rotation. Update
 * moves it and tests it against the scene's hook points, and on a catch it builds a physics chain
 * from the caught object to the kid. Unhook takes that chain and its final link back out of the
 * simulator. AddToScene must run before Update or Unhook, since both use the scene; the textures
 * are static and shared by all ropes.
 */
using System;
using System.Collections.Generic;
using BarrelCombat.Scenes;
using Bismuth.Framework;
using Bismuth.Framework.Mathematics;
using Bismuth.Framework.Physics;
using Bismuth.Framework.Physics.Shapes;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace BarrelCombat.GameObjects
{
    /// <summary>
    /// A hook shot from a kid. The first hook point that it touches catches it, and the rope becomes a chain from
    /// that point to the kid; past the rope's reach the hook comes back.
    /// </summary>
    public class NinjaRope
    {
        private const float HookSpeed = 1500;
        private const float HookRadius = 16;
        /// <summary>
        /// Reach is measured from the kid's current position, not from the launch point, so a kid
        /// that moves changes when the hook turns back.
        /// </summary>
        private const float Reach = 500;
        /// <summary>
        /// With 8 links, Chain places the rope's objects at ninths of the way from the caught
        /// object to the kid.
        /// </summary>
        private const int RopeLinks = 8;

        private BattleScene _scene;
        /// <summary>
        /// _hookVelocity is kept after a catch so that Draw can still aim the hook texture along
        /// the throw.
        /// </summary>
        private Vector2 _hookPosition, _hookVelocity;
        private bool _isFlying;
        private Link _ropeToKid;

        public NinjaRope(Kid kid)
        {
            Kid = kid;
        }

        public static Texture2D HookTexture { get; set; }
        public static Texture2D RopeTexture1 { get; set; }
        public static Texture2D RopeTexture2 { get; set; }
        public static Texture2D RopeTexture3 { get; set; }
        public Kid Kid { get; private set; }
        public Chain Chain { get; private set; }
        public bool IsHooked { get; private set; }

        public void AddToScene(BattleScene scene)
        {
            _scene = scene;
        }

        /// <summary>
        /// The hook leaves along the direction that the kid faces; a hook in flight is not shot again.
        /// </summary>
        public void Shoot()
        {
            if (!_isFlying)
            {
                _isFlying = true;
                _hookPosition = Kid.Position;
                // Kid.Rotation is read as an angle in radians from the +X axis, so at 0 the hook
                // flies right at 1500 px/s.
                _hookVelocity = new Vector2((float)Math.Cos(Kid.Rotation), (float)Math.Sin(Kid.Rotation)) * HookSpeed;
            }
        }

        /// <summary>
        /// This also stops a hook still in flight. The chain and link leave the simulator only if a
        /// catch made them.
        /// </summary>
        public void Unhook()
        {
            _isFlying = false;
            if (IsHooked)
            {
                _scene.PhysicsSimulator.Remove(Chain);
                _scene.PhysicsSimulator.Remove(_ropeToKid);
                IsHooked = false;
            }
        }

        public void Update(GameTime gameTime)
        {
            if (!_isFlying)
            {
                return;
            }

            _hookPosition += _hookVelocity * (float)gameTime.ElapsedGameTime.TotalSeconds;
            // Beyond Reach the hook stops flying, and no catch is tested that frame. At 1500 px/s
            // and 60 fps it moves 25 px a frame, so from a standing kid it lasts 20 frames.
            _isFlying = Vector2.Distance(_hookPosition, Kid.Position) <= Reach;
            // The kid itself and disabled objects, such as destroyed barrels, are skipped. A hit
            // means the hook point lies within HookRadius plus the object's circle radius, and a
            // non-circle shape counts as radius 0, so a chain object is hit within 16 px. The
            // first match in list order wins.
            PhysicsObject point = !_isFlying ? null : _scene.HookPoints.Find(p => p != Kid && p.IsEnabled &&
                new BoundingCircle(p.Position, HookRadius + ((p.Shape as CircleShape)?.Radius ?? 0)).Contains(_hookPosition));
            if (point != null)
            {
                _isFlying = false;
                // The chain starts at the caught object itself and stops one link short of the
                // kid, and _ropeToKid then joins Chain.Last to the kid.
                Chain = new Chain(point, Kid.Position, RopeLinks);
                _ropeToKid = new Link(Chain.Last, Kid);
                _scene.PhysicsSimulator.Add(Chain);
                _scene.PhysicsSimulator.Add(_ropeToKid);
                IsHooked = true;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            Vector2 hook = _hookPosition;
            if (IsHooked)
            {
                DrawLinks(spriteBatch, Chain.Links, RopeTexture1, RopeTexture2, RopeTexture3);
                // Links[0].A is the caught object, so the hook is drawn on it as it moves.
                hook = Chain.Links[0].A.Position;
            }
            if (IsHooked || _isFlying)
            {
                var origin = new Vector2(HookTexture.Width, HookTexture.Height) * 0.5f;
                spriteBatch.Draw(HookTexture, hook, null, Color.White, (float)Math.Atan2(_hookVelocity.Y, _hookVelocity.X), origin, 1, SpriteEffects.None, 0);
            }
        }

        public void Draw(PrimitiveBatch primitiveBatch)
        {
            if (IsHooked)
            {
                foreach (Link link in Chain.Links)
                {
                    primitiveBatch.DrawLine(link.A.Position, link.B.Position, Color.White);
                }
            }
        }

        /// <summary>
        /// Draws a texture at the far end of each link, turned along it; the textures take turns.
        /// </summary>
        public static void DrawLinks(SpriteBatch spriteBatch, List<Link> links, params Texture2D[] textures)
        {
            for (int i = 0; i < links.Count; i++)
            {
                // With three textures, links 0, 3 and 6 use the first one, links 1, 4 and 7 the
                // second, and so on. Callers pass at least one texture, since i % 0 throws.
                Texture2D texture = textures[i % textures.Length];
                Vector2 delta = links[i].B.Position - links[i].A.Position;
                var origin = new Vector2(texture.Width, texture.Height) * 0.5f;
                // Each sprite is centred on the link's B end and turned by the link's angle, so an
                // unrotated texture lies along +X.
                spriteBatch.Draw(texture, links[i].B.Position, null, Color.White, (float)Math.Atan2(delta.Y, delta.X), origin, 1, SpriteEffects.None, 0);
            }
        }
    }
}
