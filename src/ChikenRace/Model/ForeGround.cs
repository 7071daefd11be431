/*
 * Abstract base for removable foreground scenery; each subclass must supply its own Update.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GameHelper.Collisions;
using GameHelper.Model;

namespace ChikenRace.Model
{
	public abstract class ForeGround : RemovableObject
	{
		public abstract void Update();
	}
}
