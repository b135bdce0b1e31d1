using System;
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Delegate for projectile scripts about collision events
    /// </summary>
    /// <param name="script">Script</param>
    /// <param name="pos">Collision position</param>
    public delegate void FireProjectileCollisionDelegate(FireProjectileScript script, Vector3 pos);

    /// <summary>
    /// The script that the delegate above names.
    /// </summary>
    public class FireProjectileScript : MonoBehaviour
    {
    }
}
