namespace TellaTo.Common.Geocoding
{
    /// <summary>
    /// Defines the geographical coordinate.
    /// </summary>
    public interface ICoordinate
    {
        /// <summary>
        /// Gets the longitude.
        /// </summary>
        /// <value>The longitude.</value>
        float Longitude { get; }
        /// <summary>
        /// Gets the latitude.
        /// </summary>
        /// <value>The latitude.</value>
        float Latitude { get; }
    }
}
