/*
 * End-of-game screen that shows the final score and returns to a new Title through the parent
 * PageSwitcher on a click or the title button. IsAllClear and IsNewHighScore must be set before
 * the control loads, because Loaded reads them to hide the game-over image and to show the
 * score-posting form.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Globalization;

namespace ChikenRace
{
	public partial class GameOver : UserControl
	{
		int score;

		public int Score
		{
			set { 
				score = value;
				// N0 with the invariant culture groups thousands, so 1234567 shows as 1,234,567.
				ScoreText.Text = string.Format("{0}", value.ToString("N0", CultureInfo.InvariantCulture));
			}
		}
		public GameOver(FrameworkElement parent)
		{
			InitializeComponent();
			
			this.BtnToTitle.Focus();
		}
		
		public bool IsAllClear;
		public bool IsNewHighScore;
		
		private void UserControl_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			PageSwitcher parent = this.Parent as PageSwitcher;
			Title next = new Title();
			parent.Navigate(next);
		}

		private void BtnToTitle_Click(object sender, RoutedEventArgs e)
		{
			PageSwitcher parent = this.Parent as PageSwitcher;
			Title next = new Title();
			parent.Navigate(next);
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if(IsAllClear)
			{
				GameOver01Image.Visibility = Visibility.Collapsed;
			}
			if(IsNewHighScore)
			{
				HighScoreControl.Visibility = Visibility.Visible;
				HighScoreControl.Score = score.ToString();
			}
		}
	}
}
