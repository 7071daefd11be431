/*
 * Shows one screen at a time as its content, starting with Title if XAML sets none; Navigate swaps
 * screens.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace ChikenRace
{
	public partial class PageSwitcher : UserControl
	{
		public PageSwitcher()
		{
			InitializeComponent();
			if (Content == null)
			{
				Content = new Title();
			}
		}

		public void Navigate(UserControl next)
		{
            Content = next;
		}
	}
}
