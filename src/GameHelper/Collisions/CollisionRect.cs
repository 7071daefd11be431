/*
 * Rectangle collision shape storing indexX, indexY, width and height alongside the base collision
 * fields.
 */
using System;
using GameHelper.Model;
using Object = GameHelper.Model.Object;

namespace GameHelper.Collisions
{
	public class CollisionRect : Collision
	{
		public double indexX;
		public double indexY;
		public double width;
		public double height;
		
		public CollisionRect(Object owner) : base(owner)
		{
		}
		
	}
}
