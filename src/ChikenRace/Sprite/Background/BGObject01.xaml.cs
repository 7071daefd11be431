/*
 * Draws a background model. The constructor subscribes to the model's Moved event, registers
 * itself as the model's usercontrol, and pins Canvas.Left and Top to 0, so all placement comes
 * from a translate transform. SetProperty runs at construction and on each Moved, offsetting by
 * half the control's size so the model position marks the sprite's centre.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using ChikenRace.Model.Background;

namespace ChikenRace.Sprite.Background
{
    public partial class BGObject01 : UserControl
    {
        #region メンバー変数

        private ChikenRace.Model.Background.BGObject01 _model;
        double drawPosY = -1;
        double drawPosX = -1;

        //Transform
        TransformGroup tg = new TransformGroup();
        TranslateTransform tt = new TranslateTransform();

        #endregion

        #region 内部関数

        public BGObject01(ChikenRace.Model.Background.BGObject01 model)
        {
            InitializeComponent();

            _model = model;
            _model.Moved += new EventHandler(modelMoved);
            _model.usercontrol = this;

			SetValue(Canvas.LeftProperty, (double)0);
			SetValue(Canvas.TopProperty, (double)0);

			// Offsets are read once here, so the size set by InitializeComponent decides the
			// centring.
			drawPosY = -0.5 * Height;
            drawPosX = -0.5 * Width;

            tg.Children.Add(tt);
            RenderTransform = tg;

            SetProperty();

        }
        void modelMoved(Object obj,EventArgs e)
        {
            SetProperty();
        }
        #endregion

        #region プロパティ設定

        void SetProperty()
        {
            tt.X = _model.position.X + drawPosX;
            tt.Y = _model.position.Y + drawPosY;
        }
        #endregion

      
    }
}
