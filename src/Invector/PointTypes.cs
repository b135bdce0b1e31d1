/*
 * Plain value types for four clip-plane corners and three box points, plus flags naming which box
 * points apply.
 */
using UnityEngine;


namespace Invector
{
    public struct ClipPlanePoints
    {
        public Vector3 UpperLeft;
        public Vector3 UpperRight;
        public Vector3 LowerLeft;
        public Vector3 LowerRight;
    }

	public struct BoxPoint
	{
		public Vector3 top;
		public Vector3 center;
		public Vector3 bottom;
	}

	/// <summary>
	/// Powers of two, so the values combine; for example, Top | Bottom is 5.
	/// </summary>
	[System.Flags]
	public enum HitBarPoints
	{
		None = 0,
		Top = 1,
		Center = 2,
		Bottom = 4
	};
}
