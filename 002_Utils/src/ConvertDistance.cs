namespace Utils
{
	/// <summary>
	/// 1 km is 0.621371192237 miles, so 100 km gives about 62.14 miles.
	/// </summary>
	public static class ConvertDistance
	{		
		/// <summary>
		/// Converts kilometer into miles.
		/// </summary>
		/// <param name="km">Kilometer.</param>
		/// <returns>Miles.</returns>
		public static double KMtoMiles(double km)
		{
			return 0.621371192237 * km;
		}

		/// <summary>
		/// Converts miles into kilometer.
		/// </summary>
		/// <param name="miles">Miles.</param>
		/// <returns>Kilometer.</returns>
		public static double MILEStoKM(double miles)
		{
			return miles / 0.621371192237;
		}		
	}
}
