using System;
using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Range of floats
    /// </summary>
    [Serializable]
    public struct RangeOfFloats
    {
        /// <summary>
        /// Serializable so the range can be edited in the Inspector; Minimum is expected to be no
        /// greater than Maximum.
        /// </summary>
        public float Minimum;
        public float Maximum;
    }

    /// <summary>
    /// Range of integers
    /// </summary>
    [Serializable]
    public struct RangeOfIntegers
    {
        public int Minimum;
        public int Maximum;
    }
}
