/*
 * Foreground scenery model: Update only raises Moved, and its Add and Remove are empty.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GameHelper.Collisions;
using GameHelper.Model;
using ChikenRace.Def;

namespace ChikenRace.Model
{
	public class Foreground01 : ForeGround
	{
		int substatus = 0;

		public override void Update()
		{
			OnMoved(this);
		}

		public override void Remove()
		{
		}

		public override void Add()
		{
		}
	}
}
