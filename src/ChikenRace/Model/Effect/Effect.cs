/*
 * Short-lived effect that joins the game screen's effect list on Add. From its 42nd Update onward
 * it queues itself on the deletion list.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using GameHelper.Collisions;
using GameHelper.Model;

namespace ChikenRace.Model.Effect
{
	public class Effect : RemovableObject
	{
		int substatus = 0;
		public override void Update()
		{
			if (substatus > 40)
			{
                Remove();
			}
			++substatus;
		}

		public override void Remove()
		{
			GameScreen.Instance.InstancesEffect2Del.Add(this);
		}

		public override void Add()
		{
			GameScreen.Instance.InstancesEffect.Add(this);
		}
	}
}
