namespace Utils
{
	/// <summary>
	/// 1 mile is 1.609344 km, so 60 mph gives 96.56 km/h.
	/// </summary>
	public static class ConvertSpeed
	{
		/// <summary>
		/// Converts mile per hour to kilometer per hour.
		/// </summary>
		/// <param name="speedInMPH">Speed in MPH.</param>
		/// <returns>Speed in KMPH.</returns>
		public static double MPHtoKMPH(double speedInMPH)
		{
			return 1.609344 * speedInMPH;
		}

		/// <summary>
		/// Converts kilometer per hour into mile per hour.
		/// </summary>
		/// <param name="speedInKMPH">Speed in KMPH.</param>
		/// <returns>Speeed in MPH.</returns>
		public static double KMPHtoMPH(double speedInKMPH)
		{
			return speedInKMPH / 1.609344;
		}
	}
}
