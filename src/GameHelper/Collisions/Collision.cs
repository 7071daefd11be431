/*
 * Base collision shape holding its owner, a position, a check flag that starts true, and a next
 * link that starts null.
 */
using System;
using GameHelper.Model;
using System.Windows;
using Object = GameHelper.Model.Object;

namespace GameHelper.Collisions
{
	public abstract class Collision
	{
		public bool IsToCheck;
		public Point position;
		public Collision next;
		public Object Owner;
		
		public Collision(Object obj)
		{
			Owner = obj;
			next = null;
			IsToCheck = true;
		}
	}
}
