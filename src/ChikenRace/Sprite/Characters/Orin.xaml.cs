/*
 * WPF control that draws a model Orin, moving through a TranslateTransform centered on the model
 * position each time the model raises Moved. It also flips between two images based on the model's
 * frame counter, giving a two-frame animation.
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
    public partial class Orin : UserControl
    {
        private ChikenRace.Model.Characters.Orin _model;
        private double drawPosY = -1;// yの誤差
        private double drawPosX = -1;
        TransformGroup tg = new TransformGroup();// 移動回転を合成したもの
        TranslateTransform tt = new TranslateTransform();// 移動情報
        RotateTransform rt = new RotateTransform();// 回転情報

        public Orin(ChikenRace.Model.Characters.Orin model)
        {
            InitializeComponent();
            _model = model;
            _model.Moved += new EventHandler(modelMoved);// useuercontrol内のテキスト描写はmodel内の座標と同期する
            _model.usercontrol = this;

            SetValue(Canvas.LeftProperty, 0.0);
            SetValue(Canvas.TopProperty, 0.0);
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

           // Alternates every 30 frames: substatus 10 shows image2, 45 shows image1. Since a
           // status change resets substatus to 0, each new status starts on image2, and a status
           // that stops the counter freezes the current image.
           if (_model.substatus % 60 < 30 )
            {
               image1.Visibility = Visibility.Collapsed;
               image2.Visibility = Visibility.Visible;
               
            }
            else
            {
                image2.Visibility = Visibility.Collapsed;
                image1.Visibility = Visibility.Visible;
                
            }

            // The offsets are minus half the size, so the model point lands at the control's
            // center.
            tt.X = _model.position.X  + drawPosX;
            tt.Y = _model.position.Y  + drawPosY;
        }
    }
}
