namespace TellaTo.Common.Geocoding
{
    /// <summary>
    /// Describes status of the request of geocode data.
    /// </summary>
    public enum GeoStatusCode
    {
        /// <summary>
        /// No errors occurred; the address was successfully parsed and its geocode has been returned.
        /// </summary>
        Success = 200,

        /// <summary>
        /// A directions request could not be successfully parsed.
        /// </summary>
        BadRequest = 400,

        /// <summary>
        /// A geocoding, directions or maps request could not be successfully processed, yet the exact reason for the failure is not known.
        /// </summary>
        ServerError = 500,

        /// <summary>
        /// An empty address was specified in the HTTP q parameter.
        /// </summary>
        MissingQuery = 601,

        /// <summary>
        /// No value for the q parameter was specified in the query string.
        /// </summary>
        MissingAddress = 601,

        /// <summary>
        /// No corresponding results were found for the specified address.
        /// </summary>
        UnknownAddress = 602,

        /// <summary>
        /// The geocode for the given address or the route for the given directions query cannot be returned due to legal or contractual reasons.
        /// </summary>
        UnavailableAddress = 603,

        /// <summary>
        /// The GDirections object could not compute directions between the points mentioned in the query.
        /// </summary>
        UnknownDirections = 604,

        /// <summary>
        /// The API key is either invalid or does not match the domain for which it was given.
        /// </summary>
        BadKey = 610,

        /// <summary>
        /// The given key has gone over the requests limit in the 24 hour period or has submitted too many requests in too short a period of time.
        /// </summary>
        TooManyQueries = 620
    }
}
