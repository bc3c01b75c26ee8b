namespace TellaTo.Common.Geocoding
{
    /// <summary>
    /// Implements the <see cref="IGeoData" /> interface.
    /// </summary>
    internal class GeoData : IGeoData
    {
        /// <summary>
        /// Gets/sets search address corresponding to the GeoData.
        /// </summary>
        /// <value>The search address.</value>
        public string SearchAddress { get; set; }
        /// <summary>
        /// Gets/sets the status.
        /// </summary>
        /// <value>The status.</value>
        public GeoStatusCode Status { get; set; }
        /// <summary>
        /// Gets/sets the accuracy.
        /// </summary>
        /// <value>The accuracy.</value>
        public GeoAddressAccuracy Accuracy { get; set; }
        /// <summary>
        /// Gets/sets geographical coordinates.
        /// </summary>
        /// <value>The coordinate.</value>
        public ICoordinate Coordinate { get; set; }

        /// <summary>
        /// Gets/sets the unique identifier.
        /// </summary>
        /// <value>The id.</value>
        public string Id { get; set; }
        /// <summary>
        /// Gets/sets the address.
        /// </summary>
        /// <value>The address.</value>
        public string Address { get; set; }
        /// <summary>
        /// Gets/sets the country.
        /// </summary>
        /// <value>The name of the country.</value>
        public string CountryNameCode { get; set; }
        /// <summary>
        /// Gets/sets the area.
        /// </summary>
        /// <value>The name of the administrative area.</value>
        public string AdministrativeAreaName { get; set; }
        /// <summary>
        /// Gets/sets the name of the sub administrative area.
        /// </summary>
        /// <value>The name of the sub administrative area.</value>
        public string SubAdministrativeAreaName { get; set; }
        /// <summary>
        /// Gets/sets the name of the city.
        /// </summary>
        /// <value>The name of the city.</value>
        public string LocalityName { get; set; }
        /// <summary>
        /// Gets/sets the name of the sub city.
        /// </summary>
        /// <value>The name of the dependent locality.</value>
        public string DependentLocalityName { get; set; }
        /// <summary>
        /// Gets/sets the name of the street address.
        /// </summary>
        /// <value>The name of the thoroughfare.</value>
        public string ThoroughfareName { get; set; }
        /// <summary>
        /// Gets/sets the name of the building.
        /// </summary>
        /// <value>The name of the premise.</value>
        public string PremiseName { get; set; }
        /// <summary>
        /// Gets/sets the postal code.
        /// </summary>
        /// <value>The postal code number.</value>
        public string PostalCodeNumber { get; set; }
    }
}
