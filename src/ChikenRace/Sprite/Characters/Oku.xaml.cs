/*
 * Draws oku's model centred on its position, moving through a translate transform at construction
 * and whenever the model raises Moved. The model's substatus picks one of two images, which gives
 * a two-frame animation.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ChikenRace.Model.Characters;

namespace ChikenRace.Sprite.Characters
{
	public partial class Oku : UserControl
	{
		#region メンバー変数

		private ChikenRace.Model.Characters.Oku _model;
		private double drawPosY = -1;
		private double drawPosX = -1;

		//Transform
		TransformGroup tg = new TransformGroup();
		TranslateTransform tt = new TranslateTransform();
		RotateTransform rt = new RotateTransform();

		#endregion

		#region 内部メソッド

		public Oku(ChikenRace.Model.Characters.Oku model)
		{
			InitializeComponent();

			_model = model;
			_model.Moved += new EventHandler(modelMoved);
			_model.usercontrol = this;

			SetValue(Canvas.LeftProperty, (double)0);
			SetValue(Canvas.TopProperty, (double)0);

			// Example: a control 64 wide and 48 high gets offsets -32 and -24, so model position
			// (620, 200) puts its top-left at (588, 176).
			drawPosY = -0.5 * Height;
			drawPosX = -0.5 * Width;

			tg.Children.Add(tt);
			tg.Children.Add(rt);
			RenderTransform = tg;

			SetProperty();

		}
		void modelMoved(Object obj, EventArgs e)
		{
			SetProperty();
		}
		#endregion

		#region プロパティ設定

		void SetProperty()
		{
			// Images alternate every 30 ticks: 0–29 shows image1 and 30–59 shows image2. For
			// example, 75 % 60 = 15, so image1 is shown.
			if (_model.substatus % 60 < 30)
			{
				image1.Visibility = Visibility.Visible;
				image2.Visibility = Visibility.Collapsed;
			}
			else
			{
				image2.Visibility = Visibility.Visible;
				image1.Visibility = Visibility.Collapsed;
			}
			 
			
			tt.X = _model.position.X + drawPosX;
			tt.Y = _model.position.Y + drawPosY;
		}
		#endregion
	}
}
