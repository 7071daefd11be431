using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace GameHelper
{
	/// <summary>
	/// Keeps the keys held down on the element it is given.
	/// </summary>
	public class KeyHandler
	{
		List<Key> keysDown = new List<Key>();

		public KeyHandler(UIElement target)
		{
			target.KeyDown += new KeyEventHandler(target_KeyDown);
			target.KeyUp += new KeyEventHandler(target_KeyUp);
		}

		void target_KeyDown(object sender, KeyEventArgs e)
		{
			if (!keysDown.Contains(e.Key))
			{
				keysDown.Add(e.Key);
			}
		}

		void target_KeyUp(object sender, KeyEventArgs e)
		{
			keysDown.Remove(e.Key);
		}
	}
}
