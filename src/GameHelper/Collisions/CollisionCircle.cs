/*
 * Circle collision shape that adds only a radius to the base fields.
 */
using System;
using GameHelper.Model;
using Object = GameHelper.Model.Object;

namespace GameHelper.Collisions
{
	public class CollisionCircle : Collision
	{
		public double radius;
		
		public CollisionCircle(Object owner) : base(owner){}
	}
}
