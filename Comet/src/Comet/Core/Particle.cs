/*
 * Holds one particle's mutable state: position, heading and speed with acceleration, age against
 * lifetime, scale, spin and tint; it has no methods.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
#endregion

namespace Comet.Core
{
    public class Particle
    {
    	
    	public Vector2 Position;
		public float Heading;
		public float Speed;
		public float Acceleration;
		public float TimeSinceStart;
		public float LifeTime;
		public float Scale;
		public float Rotation;
		public float RotationSpeed;
		public Color Color;
       
    }
    
    
    
}
