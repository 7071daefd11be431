// Stand-in for Silverlight's runtime: the element tree (System.Windows, System.Windows.Controls,
// System.Windows.Shapes, System.Windows.Media and System.Windows.Media.Animation). Elements keep
// their values and raise Loaded when they join the tree under RootVisual; nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;

namespace System.Windows
{
	public class DependencyProperty
	{
		internal DependencyProperty()
		{
		}
	}

	public class DependencyObject
	{
		readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

		public void SetValue(DependencyProperty dp, object value)
		{
			values[dp] = value;
		}

		/// <summary>
		/// An unset property gives null here. Silverlight gives the property's default instead,
		/// such as 0 for Canvas.Left.
		/// </summary>
		public object GetValue(DependencyProperty dp)
		{
			values.TryGetValue(dp, out object value);
			return value;
		}
	}

	public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

	public class RoutedEventArgs : EventArgs
	{
	}

	public class ExceptionRoutedEventArgs : RoutedEventArgs
	{
	}

	public class UIElement : DependencyObject
	{
		internal UIElement parent;

		public Visibility Visibility { get; set; }
		public Transform RenderTransform { get; set; }

		public event MouseButtonEventHandler MouseLeftButtonDown;
		public event MouseButtonEventHandler MouseLeftButtonUp;
		public event MouseEventHandler MouseMove;
		public event KeyEventHandler KeyDown;
		public event KeyEventHandler KeyUp;

		internal virtual IEnumerable<UIElement> ChildElements => Enumerable.Empty<UIElement>();

		internal void RaiseMouseLeftButtonDown(Point position) => MouseLeftButtonDown?.Invoke(this, new MouseButtonEventArgs(position));

		internal void RaiseMouseLeftButtonUp(Point position) => MouseLeftButtonUp?.Invoke(this, new MouseButtonEventArgs(position));

		internal void RaiseMouseMove(Point position) => MouseMove?.Invoke(this, new MouseEventArgs(position));

		bool InTree => this == Application.Current?.RootVisual || (parent != null && parent.InTree);

		/// <summary>Makes child this element's child; under RootVisual it and all below it are Loaded.</summary>
		internal void Join(UIElement child)
		{
			child.parent = this;
			if (InTree)
			{
				child.RaiseLoaded();
			}
		}

		internal void RaiseLoaded()
		{
			(this as FrameworkElement)?.OnLoaded();
			foreach (UIElement child in ChildElements.ToList())
			{
				child.RaiseLoaded();
			}
		}
	}

	public class FrameworkElement : UIElement
	{
		internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

		public string Name { get; set; }
		public double Width { get; set; } = double.NaN;
		public double Height { get; set; } = double.NaN;
		public DependencyObject Parent => parent;

		public event RoutedEventHandler Loaded;

		internal void OnLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());

		public object FindName(string name)
		{
			names.TryGetValue(name, out object item);
			return item;
		}
	}
}

namespace System.Windows.Controls
{
	public class Control : FrameworkElement
	{
		public bool IsEnabled { get; set; } = true;

		/// <summary>
		/// Always true here. Silverlight's Focus returns false when the control cannot take focus.
		/// </summary>
		public bool Focus() => true;
	}

	public class ContentControl : Control
	{
		object content;

		public object Content
		{
			get { return content; }
			set
			{
				content = value;
				if (value is UIElement element)
				{
					Join(element);
				}
			}
		}

		internal override IEnumerable<UIElement> ChildElements => content is UIElement element ? new[] { element } : base.ChildElements;
	}

	public class UserControl : Control
	{
		UIElement content;

		public UIElement Content
		{
			get { return content; }
			set
			{
				if (content != null)
				{
					content.parent = null;
				}
				content = value;
				if (value != null)
				{
					Join(value);
				}
			}
		}

		internal override IEnumerable<UIElement> ChildElements => content != null ? new[] { content } : base.ChildElements;
	}

	public class Button : ContentControl
	{
		public event RoutedEventHandler Click;

		internal void RaiseClick() => Click?.Invoke(this, new RoutedEventArgs());
	}

	public class UIElementCollection : Collection<UIElement>
	{
		readonly UIElement owner;

		internal UIElementCollection(UIElement owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// An element that already has a parent is taken in again here, and its old parent is
		/// overwritten. Silverlight throws InvalidOperationException for such an element.
		/// </summary>
		protected override void InsertItem(int index, UIElement item)
		{
			base.InsertItem(index, item);
			owner.Join(item);
		}

		protected override void RemoveItem(int index)
		{
			this[index].parent = null;
			base.RemoveItem(index);
		}
	}

	public class Panel : FrameworkElement
	{
		public Panel()
		{
			Children = new UIElementCollection(this);
		}

		public UIElementCollection Children { get; }

		internal override IEnumerable<UIElement> ChildElements => Children;
	}

	public class Canvas : Panel
	{
		public static readonly DependencyProperty LeftProperty = new DependencyProperty();
		public static readonly DependencyProperty TopProperty = new DependencyProperty();
	}

	public class Grid : Panel
	{
	}

	public class TextBlock : FrameworkElement
	{
		public string Text { get; set; } = "";
	}

	public class TextBox : Control
	{
		public string Text { get; set; } = "";
	}

	public class Image : FrameworkElement
	{
	}

	public class DataGrid : Control
	{
		public IEnumerable ItemsSource { get; set; }
	}

	/// <summary>There is no audio device: Play ends at once, through the dispatcher.</summary>
	public class MediaElement : FrameworkElement
	{
		Stream source;

		public double Volume { get; set; }

		public event RoutedEventHandler MediaEnded;
		public event EventHandler<ExceptionRoutedEventArgs> MediaFailed;

		public void SetSource(Stream stream)
		{
			source = stream;
		}

		public void Play()
		{
			Deployment.Current.Dispatcher.BeginInvoke(() =>
			{
				if (source == null)
				{
					MediaFailed?.Invoke(this, new ExceptionRoutedEventArgs());
				}
				else
				{
					MediaEnded?.Invoke(this, new RoutedEventArgs());
				}
			});
		}
	}
}

namespace System.Windows.Shapes
{
	public class Ellipse : FrameworkElement
	{
	}
}

namespace System.Windows.Media
{
	public static class CompositionTarget
	{
		public static event EventHandler Rendering;

		/// <summary>The host raises it once a frame.</summary>
		internal static void RaiseRendering() => Rendering?.Invoke(null, EventArgs.Empty);

		internal static void Reset() => Rendering = null;
	}

	public class Transform : DependencyObject
	{
	}

	public class ScaleTransform : Transform
	{
		public double CenterX { get; set; }
		public double CenterY { get; set; }
	}

	public class TranslateTransform : Transform
	{
		public double X { get; set; }
		public double Y { get; set; }
	}

	public class RotateTransform : Transform
	{
	}

	public class TransformGroup : Transform
	{
		public List<Transform> Children { get; } = new List<Transform>();
	}
}

namespace System.Windows.Media.Animation
{
	/// <summary>Animates nothing.</summary>
	public class Storyboard : DependencyObject
	{
		public void Begin()
		{
		}
	}
}
