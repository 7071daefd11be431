/*
 * Background model whose overrides of RemovableObject's Add and Remove are empty, so adding or
 * removing it does nothing of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using ChikenRace.Sprite.Background;

namespace ChikenRace.Model.Background
{
    public class BGObject01 : ChikenRace.Model.RemovableObject
    {
        #region 内部メソッド

        #endregion

        #region BackgroundObject(RemovableObject)必須メソッド Add() & Remove()

        public override void Add()
        {
        }

        public override void Remove()
        {
        }
        #endregion
    }
}
