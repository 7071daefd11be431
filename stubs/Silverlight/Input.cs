// Stand-in for Silverlight's runtime (System.Windows.Input): the mouse events that the host raises,
// with the stylus points of a mouse (one point, the mouse position), and the key events.
using System.Collections.Generic;

namespace System.Windows.Input
{
	public delegate void MouseEventHandler(object sender, MouseEventArgs e);

	public delegate void MouseButtonEventHandler(object sender, MouseButtonEventArgs e);

	public delegate void KeyEventHandler(object sender, KeyEventArgs e);

	public class MouseEventArgs : RoutedEventArgs
	{
		readonly Point position;

		internal MouseEventArgs(Point position)
		{
			this.position = position;
			StylusDevice = new StylusDevice(position);
		}

		public StylusDevice StylusDevice { get; }

		/// <summary>
		/// The element is ignored and the same point comes back for any element, unlike
		/// Silverlight, which measures the position against that element.
		/// </summary>
		public Point GetPosition(UIElement relativeTo) => position;
	}

	public class MouseButtonEventArgs : MouseEventArgs
	{
		internal MouseButtonEventArgs(Point position) : base(position)
		{
		}
	}

	public class StylusDevice
	{
		readonly Point position;

		internal StylusDevice(Point position)
		{
			this.position = position;
		}

		public StylusPointCollection GetStylusPoints(UIElement relativeTo) => new StylusPointCollection { new StylusPoint(position.X, position.Y) };
	}

	public class StylusPointCollection : List<StylusPoint>
	{
	}

	public struct StylusPoint
	{
		public StylusPoint(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; set; }
		public double Y { get; set; }
	}

	public enum Key
	{
		Unknown,
	}

	public class KeyEventArgs : RoutedEventArgs
	{
		public Key Key { get; internal set; }
	}
}
