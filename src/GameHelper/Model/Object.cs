using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GameHelper.Collisions;

namespace GameHelper.Model
{
	/// <summary>
	/// Base for anything with a position and an optional collision shape.
	/// </summary>
	public class Object
	{
		public Point position;
		public Collision collision;
	}
}
