/*
 * Draws a foreground model once at construction, centered horizontally with its bottom edge on the
 * model's y. Its Moved handler is empty, so later moves are not redrawn.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using ChikenRace.Model;

namespace ChikenRace.Sprite
{
	public partial class Foreground01 : UserControl
	{
		double drawPosY;
		double drawPosX;
		
		public Foreground01(ChikenRace.Model.Foreground01 model)
		{
			InitializeComponent();
			
			model.Moved += new EventHandler(_model_moved);
			
			// For example, an 80-high control at y 400 gets top 320.
			drawPosY = -this.Height;	//地面にふちが合うように
			drawPosX = -0.5 * this.Width;
			
			SetProperty(model);
		}
		
		void _model_moved (object sender, EventArgs e)
		{
		}
		
		void SetProperty(ChikenRace.Model.Foreground01 model)
		{
			SetValue(Canvas.LeftProperty, model.position.X + drawPosX);
			SetValue(Canvas.TopProperty, model.position.Y + drawPosY);
		}
	}
}
