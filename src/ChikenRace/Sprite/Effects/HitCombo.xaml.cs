/*
 * Places an effect's sprite once, centred on the effect's position through Canvas.Left and Top,
 * and starts its storyboard when loaded. Nothing here follows later position changes.
 */
using System.Windows;
using System.Windows.Controls;
using ChikenRace.Model;

namespace ChikenRace.Sprite.Effects
{
	public partial class HitCombo : UserControl
	{
		private double drawPosY;
		private double drawPosX;

		public HitCombo(ChikenRace.Model.Effect.Effect ef)
		{
			InitializeComponent();

			ef.usercontrol = this;

			drawPosY = -0.5 * Height;
			drawPosX = -0.5 * Width;

			SetValue(Canvas.LeftProperty, ef.position.X + drawPosX);
			SetValue(Canvas.TopProperty, ef.position.Y + drawPosY);
		}

		private void userControl_Loaded(object sender, RoutedEventArgs e)
		{
		    Storyboard1.Begin();
		}
	}
}
