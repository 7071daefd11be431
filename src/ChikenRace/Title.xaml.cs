/*
 * Title screen that shows the saved high score. Its start button swaps a new GameScreen in through
 * the parent PageSwitcher, and its high-score button loads the online ranking.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ChikenRace
{
	public partial class Title : UserControl
	{
		
		public Title()
		{
			InitializeComponent();
			
			TextBlockHighScore.Text = HighScore._highestScore;
			this.StartButton.Focus();
  		}

		private void StartButton_Click(object sender, RoutedEventArgs e)
		{
			BeToGame();
		}

		void BeToGame()
		{
			PageSwitcher parent = Parent as PageSwitcher;
			GameScreen next = new GameScreen(parent);
			parent.Navigate(next);
		}

		private void HighScoreButton_Click(object sender, RoutedEventArgs e)
		{
			HighScoreControl.GetHighScore();
		}
	}
}
