/*
 * Hit effect sprite that registers as the effect's control and places its center on the effect's
 * position once, at construction. Its storyboard starts when it loads.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ChikenRace.Model.Effect;

namespace ChikenRace.Sprite.Effects
{
	public partial class Hit : UserControl
	{
		double drawPosY;
		double drawPosX;
		
		public Hit(ChikenRace.Model.Effect.Effect ef)
		{
			InitializeComponent();
			
			ef.usercontrol = this;
			
			drawPosY = -0.5 * this.Height;
			drawPosX = -0.5 * this.Width;
			
			SetValue(Canvas.LeftProperty, ef.position.X + drawPosX);
			SetValue(Canvas.TopProperty, ef.position.Y + drawPosY);
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			Storyboard1.Begin();
		}
	}
}
