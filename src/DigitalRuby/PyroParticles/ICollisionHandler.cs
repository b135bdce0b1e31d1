using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Interface for collision handler scripts
    /// </summary>
    public interface ICollisionHandler
    {
        /// <summary>
        /// Called with the object involved and Unity's collision data.
        /// </summary>
        void HandleCollision(GameObject obj, Collision c);
    }
}
