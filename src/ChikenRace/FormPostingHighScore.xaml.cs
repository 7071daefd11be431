/*
 * Panel that sends a name and score to the online ranking and shows the returned list. It owns one
 * Ranking whose error and receive callbacks are hooked in the constructor. A received list fills
 * the grid and switches to the result view, and an error is shown and re-enables submitting.
 * Cancel and close hide the whole control.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Browser;
using GameHelper;

namespace ChikenRace
{
	public partial class FormPostingHighScore : UserControl
	{
		/// <summary>
		/// Score text exactly as displayed and posted; set through Score before submitting.
		/// </summary>
		string score;
		
		public string Score
		{
			set 
			{ 
				score = value;
				TextBlockScore.Text = value;
			}
		}
		
		Ranking ranking = new Ranking();
		
		public FormPostingHighScore()
		{
			InitializeComponent();
			
			ranking.RankingError += new Ranking.RankingErrorHandler(error);
			ranking.RankingReceive += new Ranking.RankingReceiveHandler(receive);
			
			this.Result.Visibility = Visibility.Collapsed;			
		}

		private void BtnSubmit_Click(object sender, RoutedEventArgs e)
		{
			if (TextName.Text == "")
            {
                MessageBox.Show("Input your name.");
                return;
            }
			ranking.PostScore(TextName.Text, score);
			// Stays disabled while a post is pending so it is not sent twice; only the error
			// callback turns it back on.
			BtnSubmit.IsEnabled = false;
		}

		private void BtnCancel_Click(object sender, RoutedEventArgs e)
		{
			ranking.Cancel();
			this.PostingCanvas.Visibility = Visibility.Collapsed;
			this.Result.Visibility = Visibility.Collapsed;
			
			Visibility = Visibility.Collapsed;
		}
		
		public void GetHighScore()
		{
			this.PostingCanvas.Visibility = Visibility.Collapsed;
			this.Result.Visibility = Visibility.Visible;
			ranking.GetScore();
			
			Visibility = Visibility.Visible;
		}
		
		void error(object sender, RankingErrorEventArgs e)
		{
			MessageBox.Show(e.Error);
			BtnSubmit.IsEnabled=true;
		}
		
		void receive(object sender, RankingReceiveEventArgs e)
		{
			DataGridRanking.ItemsSource = e.data;
			
			this.PostingCanvas.Visibility = Visibility.Collapsed;
			this.Result.Visibility = Visibility.Visible;
		}

		private void ButtonClose_Click(object sender, RoutedEventArgs e)
		{
			this.PostingCanvas.Visibility = Visibility.Collapsed;
			this.Result.Visibility = Visibility.Collapsed;
			
			Visibility = Visibility.Collapsed;
		}
	}
}
