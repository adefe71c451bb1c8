using StartsMover;

namespace PMod
{
	/// <summary>
	/// Payload sent with a planet change event.
	/// </summary>
	public struct PlanetChangeEventData
	{
		/// <summary>
		/// The type comes from the StartsMover namespace.
		/// </summary>
		public STAR_KIND starKind;

		public bool fastest;
	}
}
