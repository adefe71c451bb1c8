namespace PMod
{
	/// <summary>
	/// Payload sent with a planet change event.
	/// </summary>
	public struct PlanetChangeEventData
	{
		/// <summary>
		/// The type is nested in the game's StartsMover class.
		/// </summary>
		public StartsMover.STAR_KIND starKind;

		public bool fastest;
	}
}
