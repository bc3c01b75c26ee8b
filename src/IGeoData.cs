namespace TellaTo.Common.Geocoding
{
    /// <summary>
    /// Encapsulates geographical coordinates and additional detailed information.
    /// </summary>
    public interface IGeoData
    {
        /// <summary>
        /// Gets search address corresponding to the this IGeoData object.
        /// </summary>
        /// <value>The search address.</value>
        string SearchAddress { get; }
        /// <summary>
        /// Gets the status.
        /// </summary>
        /// <value>The status.</value>
        GeoStatusCode Status { get; }
        /// <summary>
        /// Gets the accuracy.
        /// </summary>
        /// <value>The accuracy.</value>
        GeoAddressAccuracy Accuracy { get; }
        /// <summary>
        /// Gets geographical coordinates.
        /// </summary>
        /// <value>The coordinate.</value>
        ICoordinate Coordinate { get; }

        /// <summary>
        /// Gets unique identifier.
        /// </summary>
        /// <value>The id.</value>
        string Id { get; }
        /// <summary>
        /// Gets the address.
        /// </summary>
        /// <value>The address.</value>
        string Address { get; }
        /// <summary>
        /// Gets the country.
        /// </summary>
        /// <value>The name of the country.</value>
        string CountryNameCode { get; }
        /// <summary>
        /// Gets the area.
        /// </summary>
        /// <value>The name of the administrative area.</value>
        string AdministrativeAreaName { get; }
        /// <summary>
        /// Gets the name of the sub administrative area.
        /// </summary>
        /// <value>The name of the sub administrative area.</value>
        string SubAdministrativeAreaName { get; }
        /// <summary>
        /// Gets the name of the city.
        /// </summary>
        /// <value>The name of the city.</value>
        string LocalityName { get; }
        /// <summary>
        /// Gets the name of the sub city.
        /// </summary>
        /// <value>The name of the dependent locality.</value>
        string DependentLocalityName { get; }
        /// <summary>
        /// Gets the name of the street address.
        /// </summary>
        /// <value>The name of the thoroughfare.</value>
        string ThoroughfareName { get; }
        /// <summary>
        /// Gets the name of the building.
        /// </summary>
        /// <value>The name of the premise.</value>
        string PremiseName { get; }
        /// <summary>
        /// Gets the postal code.
        /// </summary>
        /// <value>The postal code number.</value>
        string PostalCodeNumber { get; }
    }
}
