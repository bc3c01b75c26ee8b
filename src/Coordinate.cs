namespace TellaTo.Common.Geocoding
{
    /// <summary>
    /// Implements the <see cref="ICoordinate" /> interface.
    /// </summary>
    internal class Coordinate : ICoordinate
    {
        /// <summary>
        /// Gets/sets the longitude.
        /// </summary>
        /// <value>The longitude.</value>
        public float Longitude { get; set; }
        /// <summary>
        /// Gets/sets the latitude.
        /// </summary>
        /// <value>The latitude.</value>
        public float Latitude { get; set; }
    }
}
