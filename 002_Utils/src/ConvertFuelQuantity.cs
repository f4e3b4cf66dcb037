namespace Utils
{
	/// <summary>
	/// 1 US gallon is 3.785411784 litres, for example 10 gallons give 37.85 litres.
	/// </summary>
	public static class ConvertFuelQuantity
	{
		/// <summary>
		/// Converts gallons to liters.
		/// </summary>
		/// <param name="gallons">Fuel quantity in gallons.</param>
		/// <returns>Fuel quantity in liters.</returns>
		public static double GALLONStoLITERS(double gallons)
		{
			return gallons*3.785411784;
		}

		/// <summary>
		/// Converts liters to gallons.
		/// </summary>
		/// <param name="liters">Fuel quantity in liters.</param>
		/// <returns>Fuel quantity in gallons.</returns>
		public static double LITERStoGALLONS(double liters)
		{
			return liters/3.785411784;
		}		
	}
}
