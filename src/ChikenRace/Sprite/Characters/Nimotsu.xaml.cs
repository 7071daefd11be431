/*
 * WPF control that draws a model Nimotsu and follows it: the model's Moved event calls
 * SetProperty, which moves the control through a TranslateTransform so that the model position
 * lands on the control's center. The Chara value picks which of two images is visible.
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
    public partial class Nimotsu : UserControl
    {
        /// <summary>
        /// Selects the visible image: oku shows imageAya, orin shows imageChen.
        /// </summary>
        public enum Chara { oku, orin }

        private ChikenRace.Model.Characters.Nimotsu _model;
        private double drawPosY = -1;// yの誤差
        private double drawPosX = -1;
        TransformGroup tg = new TransformGroup();// 移動回転を合成したもの
        TranslateTransform tt = new TranslateTransform();// 移動情報
        RotateTransform rt = new RotateTransform();// 回転情報

        public Nimotsu(ChikenRace.Model.Characters.Nimotsu model, Chara chara)
        {
            InitializeComponent();
            _model = model;
            // Registering here also makes the model hold this control in usercontrol.
            _model.Moved += new EventHandler(modelMoved);// useuercontrol内のテキスト描写はmodel内の座標と同期する
            _model.usercontrol = this;

            if (chara == Chara.oku)
            {
                imageAya.Visibility = Visibility.Visible;
                imageChen.Visibility = Visibility.Collapsed;
            }
            else
            {
                imageAya.Visibility = Visibility.Collapsed;
                imageChen.Visibility = Visibility.Visible;
            }

            // Canvas offsets are pinned to 0 so the translation alone sets the on-screen position.
            SetValue(Canvas.LeftProperty, 0.0);
            SetValue(Canvas.TopProperty, 0.0);
            // Half-size offsets center the control on the model point, read once from the Height
            // and Width after InitializeComponent.
            drawPosY = -0.5 * Height;
            drawPosX = -0.5 * Width;

            tg.Children.Add(tt);
            tg.Children.Add(rt);
            RenderTransform = tg;
            SetProperty();
        }

        // ↓-------------- 移動処理 --------------□
        private void modelMoved(object obj, EventArgs e)
        {
            SetProperty();
        }

        private void SetProperty()
        {
            // With Width 40 and model X 100, drawPosX is -20 and tt.X becomes 80.
            tt.X = _model.position.X  + drawPosX;
            tt.Y = _model.position.Y + drawPosY;
        }
    }
}
