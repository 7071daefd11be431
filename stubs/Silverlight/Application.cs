// Stand-in for Silverlight's runtime (System.Windows): the application and its host settings, the
// dispatcher, the message box and the loader of the embedded XAML. Nothing is drawn.
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Threading;
using System.Xml.Linq;

namespace System.Windows
{
	public delegate void StartupEventHandler(object sender, StartupEventArgs e);

	public class StartupEventArgs : EventArgs
	{
	}

	public class ApplicationUnhandledExceptionEventArgs : EventArgs
	{
		public ApplicationUnhandledExceptionEventArgs(Exception exceptionObject, bool handled)
		{
			ExceptionObject = exceptionObject;
			Handled = handled;
		}

		public Exception ExceptionObject { get; set; }
		public bool Handled { get; set; }
	}

	public class Application
	{
		const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";
		static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

		UIElement rootVisual;

		public Application()
		{
			Current = this;
		}

		public static Application Current { get; private set; }

		public SilverlightHost Host { get; } = new SilverlightHost();

		public UIElement RootVisual
		{
			get { return rootVisual; }
			// The root can be replaced any number of times here, and each set raises Loaded at
			// once on the whole tree. Silverlight's RootVisual can be set only once.
			set
			{
				rootVisual = value;
				value.RaiseLoaded();
			}
		}

		public event StartupEventHandler Startup;
		public event EventHandler Exit;
		public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

		internal void RaiseStartup() => Startup?.Invoke(this, new StartupEventArgs());

		internal void RaiseExit() => Exit?.Invoke(this, EventArgs.Empty);

		/// <summary>Returns whether the application handled the exception.</summary>
		internal bool RaiseUnhandledException(Exception exception)
		{
			var args = new ApplicationUnhandledExceptionEventArgs(exception, false);
			UnhandledException?.Invoke(this, args);
			return args.Handled;
		}

		/// <summary>
		/// Builds the component from its embedded XAML ("/Assembly;component/Path.xaml", embedded
		/// under Path.xaml): elements, their attributes and events, and the x:Name scope.
		/// </summary>
		public static void LoadComponent(object component, Uri resourceLocator)
		{
			string uri = resourceLocator.OriginalString;
			string path = uri.Substring(uri.IndexOf(";component/") + ";component/".Length);
			using (var stream = component.GetType().Assembly.GetManifestResourceStream(path))
			{
				Build(component, XElement.Load(stream), component);
			}
		}

		static void Build(object component, XElement element, object target)
		{
			Type type = target.GetType();
			foreach (XAttribute attribute in element.Attributes())
			{
				string name = attribute.Name.LocalName;
				if (attribute.IsNamespaceDeclaration || attribute.Name == X + "Class")
				{
					continue;
				}
				if (attribute.Name == X + "Name")
				{
					Register(component, attribute.Value, target);
					type.GetProperty("Name")?.SetValue(target, attribute.Value);
				}
				else if (type.GetEvent(name) is EventInfo handled)
				{
					MethodInfo handler = component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
					handled.AddEventHandler(target, Delegate.CreateDelegate(handled.EventHandlerType, component, handler));
				}
				else
				{
					PropertyInfo property = type.GetProperty(name);
					Type valueType = property.PropertyType;
					property.SetValue(target, valueType.IsEnum ? Enum.Parse(valueType, attribute.Value)
						: valueType == typeof(object) ? attribute.Value
						: Convert.ChangeType(attribute.Value, valueType, CultureInfo.InvariantCulture));
				}
			}
			foreach (XElement child in element.Elements())
			{
				if (child.Name.LocalName.Contains('.'))
				{
					// A property element such as UserControl.Resources: only its names are kept.
					foreach (XElement named in child.Descendants().Where(d => d.Attribute(X + "Name") != null))
					{
						Register(component, (string)named.Attribute(X + "Name"), Create(named));
					}
					continue;
				}
				object item = Create(child);
				Build(component, child, item);
				if (target is Panel panel)
				{
					panel.Children.Add((UIElement)item);
				}
				else
				{
					type.GetProperty("Content").SetValue(target, item);
				}
			}
		}

		static void Register(object component, string name, object item)
		{
			if (component is FrameworkElement scope)
			{
				scope.names[name] = item;
			}
		}

		static object Create(XElement element)
		{
			string ns = element.Name.NamespaceName, name = element.Name.LocalName;
			Type type = ns == Presentation
				? typeof(Application).Assembly.GetTypes().First(t => t.IsPublic && t.Name == name)
				: AppDomain.CurrentDomain.GetAssemblies()
					.Select(a => a.GetType(ns.Substring("clr-namespace:".Length).Split(';')[0] + "." + name))
					.First(t => t != null);
			return Activator.CreateInstance(type);
		}
	}

	public class Deployment
	{
		public static Deployment Current { get; internal set; } = new Deployment();

		public Dispatcher Dispatcher { get; } = new Dispatcher();
	}

	public static class MessageBox
	{
		/// <summary>No browser: the message is written to standard output.</summary>
		public static void Show(string messageText)
		{
			Console.WriteLine("[message] " + messageText);
		}
	}

	public struct Point
	{
		public Point(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; set; }
		public double Y { get; set; }
	}

	public enum Visibility
	{
		Visible,
		Collapsed,
	}
}

namespace System.Windows.Interop
{
	public class SilverlightHost
	{
		public Settings Settings { get; } = new Settings();

		/// <summary>The address the application was served from.</summary>
		public Uri Source { get; internal set; }
	}

	public class Settings
	{
		public int MaxFrameRate { get; set; } = 60;
	}
}

namespace System.Windows.Threading
{
	public class Dispatcher
	{
		readonly ConcurrentQueue<Action> queue = new ConcurrentQueue<Action>();

		public void BeginInvoke(Action action)
		{
			queue.Enqueue(action);
		}

		/// <summary>Runs the work queued before this call; the host calls it once a frame.</summary>
		internal void Run()
		{
			for (int count = queue.Count; count > 0 && queue.TryDequeue(out Action action); count--)
			{
				action();
			}
		}
	}
}
