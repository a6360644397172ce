/*
 * A single operation that creates one particle at the given emitter.
 */
namespace Bismuth.Framework.Particles
{
    public interface IParticleEffect
    {
        void Spawn(ParticleEmitter emitter);
    }
}
