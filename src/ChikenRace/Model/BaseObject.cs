/*
 * Game-object base that adds motion fields, the sprite control drawing the object, and a Moved
 * event. Update raises Moved, and sprites subscribe to it to redraw from the model's position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GameHelper.Collisions;
using GameHelper.Model;
using Object = GameHelper.Model.Object;

namespace ChikenRace.Model
{
	public abstract class BaseObject : Object
	{
		public EventHandler Moved;
		public Point velocity;
		public double speed;
		public double radian;
		public UserControl usercontrol;
		
		protected void OnMoved(object sender)
		{
			if (Moved != null)
			{
				Moved(sender, new EventArgs());
			}
		}
		
		public virtual void Update()
		{
			OnMoved(this);
		}
	}
}
