/*
 * Sprite that tracks a Nekoguruma model: it registers as the model's control, listens to Moved,
 * and moves a translate transform to the model's position. The control stays at canvas 0,0 and is
 * shifted by half its size, so the position marks its center. For example, a 40 by 40 control at
 * (100,50) is drawn from (80,30).
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ChikenRace.Model.Characters;

namespace ChikenRace.Sprite.Characters
{
	public partial class NekoGuruma : UserControl
	{
		private Nekoguruma _model;
		
		double drawPosY = -1;
		double drawPosX = -1;

		TransformGroup tg = new TransformGroup();
		TranslateTransform tt = new TranslateTransform();
		RotateTransform rt = new RotateTransform();
		
		public NekoGuruma(Nekoguruma model)
		{
			InitializeComponent();
			
			_model = model;
			_model.Moved+=new EventHandler(modelMoved);
			
			_model.usercontrol = this;
			
			this.SetValue(Canvas.LeftProperty, 0.0);
			this.SetValue(Canvas.TopProperty, 0.0);
			
			drawPosY=-0.5*this.Height;
			drawPosX=-0.5*this.Width;
			
			tg.Children.Add(tt);
			tg.Children.Add(rt);
			this.RenderTransform = tg;
			
			SetProperty();
		}
		
		private void modelMoved(object obj, EventArgs e)
		{
			SetProperty();
		}
		
		void SetProperty()
		{
			tt.X=_model.position.X + drawPosX;
			tt.Y=_model.position.Y + drawPosY;
		}
	}
}
