/*
 * Line-segment collision shape with a length, a width and an angle in radians.
 */
using System;
using GameHelper.Model;
using System.Windows;
using Object = GameHelper.Model.Object;

namespace GameHelper.Collisions
{
	public class CollisionSegment : Collision
	{
		public double length;
		public double width;
		public double Radian;	//radian
		
		public CollisionSegment(Object owner) : base(owner){}
		
		/// <summary>
		/// Returns the two ends, centered on position plus the owner's position when there is an
		/// owner. For example, length 10, Radian 0, owner (5,5) and position (0,0) give (10,5) and
		/// (0,5).
		/// </summary>
		public void GetEdgePoints(out Point p1, out Point p2)
		{
			Point ownerpos = position;

			if (Owner != null)
			{
				ownerpos = new Point(position.X + Owner.position.X, position.Y + Owner.position.Y);
			}

			p1 = new Point();
			p2 = new Point();

			double dx = Math.Cos(Radian);
			double dy = Math.Sin(Radian);
			double halflength = length/2;
			
		   	p1.X = ownerpos.X + dx * halflength;
		   	p1.Y = ownerpos.Y + dy * halflength;
		   	p2.X = ownerpos.X - dx * halflength;
		   	p2.Y = ownerpos.Y - dy * halflength;
 		}
	}
}
