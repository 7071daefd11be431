using System;

namespace GameHelper
{
	/// <summary>
	/// static class for Random
	/// </summary>
	public class Random
	{
		/// <summary>
		/// One shared generator, so values drawn in quick succession do not repeat a time-based
		/// seed.
		/// </summary>
		public static System.Random RandomInstance = new System.Random();
	}
}
