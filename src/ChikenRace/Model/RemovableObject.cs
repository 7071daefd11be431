/*
 * Base for game objects that define their own Add and Remove steps.
 */
namespace ChikenRace.Model
{
	public abstract class RemovableObject : BaseObject
	{
		public abstract void Add();
		public abstract void Remove();
	}
}
