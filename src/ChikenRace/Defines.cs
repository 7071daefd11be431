/*
 * Holds game-wide constants; StartScore is the only one declared.
 */
using System.Windows;

namespace ChikenRace
{
	public class Defines
	{
		public const long StartScore = 100000;
		
		public Defines()
		{
		}
	}
}
