using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Delegate for meteor collision events
    /// </summary>
    /// <param name="script">Meteor script</param>
    /// <param name="meteor">Game object</param>
    public delegate void MeteorSwarmCollisionDelegate(MeteorSwarmScript script, GameObject meteor);

    /// <summary>
    /// The script that the delegate above names.
    /// </summary>
    public class MeteorSwarmScript : MonoBehaviour
    {
    }
}
