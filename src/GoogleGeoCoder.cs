/*
 * Builds a geocoding request from an address and the stored key, downloads the reply and turns it
 * into GeoData objects. GetGeoData asks for comma separated output and reads one result by
 * position. GetGeoList and GetGeoListAsync ask for KML, and both pass the text to
 * ProcessGeoDataXml, which reads the status and maps each Placemark to a GeoData. The async
 * variant hands its list to GeoListCompleted from the download callback, with an empty search
 * address.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace TellaTo.Common.Geocoding
{
    /// <summary>
    /// Realize geocode search on www.maps.google.com.
    /// </summary>
    public class GoogleGeoCoder
    {
        /// <summary>
        /// The list passed here comes from ProcessGeoDataXml and is not yet evaluated, so placemark
        /// parsing runs, and may throw, while the handler enumerates it.
        /// </summary>
        public delegate void GeoListCompletedEventHandler(object sender, IEnumerable<IGeoData> geoList);
        public event GeoListCompletedEventHandler GeoListCompleted;

        /// <summary>
        /// Set once in the constructor and bound into the key parameter of every request.
        /// </summary>
        private readonly string googleMapsKey;

        public GoogleGeoCoder(string key)
        {
            googleMapsKey = key;
        }

        /// <summary>
        /// Returns geocode data for the specified address.
        /// </summary>
        /// <param name="address">Address for which to return the coordinates.</param>
        /// <returns></returns>
        public IGeoData GetGeoData(string address)
        {
            WebClient webClient = new WebClient();
            var requestUri = new Uri("http://maps.google.com/");

            UriTemplate template = new UriTemplate("maps/geo?q={address}&output={output}&key={key}");

            // Values fill the template variables in the order they appear: address, then output,
            // then key.
            Uri combinedUri = template.BindByPosition(requestUri, address, "csv", googleMapsKey);

            // Fields are read by position: status, accuracy, latitude, longitude; for example
            // "200,8,51.5,-0.12" gives Success, Address, 51.5 and -0.12. A reply with fewer than
            // four fields makes the indexing below throw.
            string[] resultData = webClient.DownloadString(combinedUri).Split(',');

            // A fixed "." separator makes float parsing independent of the current culture, so
            // "51.5" still parses under a culture that writes decimals with a comma.
            NumberFormatInfo nFormat = new NumberFormatInfo();
            nFormat.NumberDecimalSeparator = ".";

            var result = new GeoData
                             {
                                 SearchAddress = address,
                                 Status = (GeoStatusCode)Convert.ToInt16(resultData[0]),
                                 Accuracy = (GeoAddressAccuracy)Convert.ToInt16(resultData[1]),
                                 Coordinate = new Coordinate
                                                  {
                                                      Latitude = Convert.ToSingle(resultData[2], nFormat),
                                                      Longitude = Convert.ToSingle(resultData[3], nFormat)
                                                  }
                             };

            return result;
        }

        /// <summary>
        /// Returns a list of addresses and corresponding details.
        /// </summary>
        /// <param name="address">Address and corresponding details.</param>
        /// <returns></returns>
        public IEnumerable<IGeoData> GetGeoList(string address)
        {
            var requestUri = new Uri("http://maps.google.com/");

            UriTemplate template = new UriTemplate("maps/geo?q={address}&output={output}&key={key}");

            // KML output is requested here because ProcessGeoDataXml parses XML, not the comma
            // separated form.
            Uri combinedUri = template.BindByPosition(requestUri, address, "kml", googleMapsKey);

            WebClient webClient = new WebClient();
            string geoDataXml = webClient.DownloadString(combinedUri);

            return ProcessGeoDataXml(geoDataXml, address);
        }

        private static IEnumerable<IGeoData> ProcessGeoDataXml(string geoDataXml, string address)
        {
            // Removing the default namespace declarations leaves the elements unqualified, so
            // plain names such as "Response" and "Placemark" match. Only these exact attribute
            // texts are removed; any other spelling would leave names qualified and every lookup
            // would return "".
            geoDataXml = geoDataXml.Replace(@"<kml xmlns=""http://earth.google.com/kml/2.0"">", "");
            geoDataXml = geoDataXml.Replace("</kml>", "");
            geoDataXml = geoDataXml.Replace(@"xmlns=""urn:oasis:names:tc:ciq:xsdschema:xAL:2.0""", "");

            XDocument doc = XDocument.Parse(geoDataXml);

            // GetValue returns "" when Status/code is absent, and Convert.ToInt16 throws
            // FormatException on "", so a reply without a status code fails here.
            var status = (GeoStatusCode)Convert.ToInt16(XDocumentHelper.GetValue(doc.Element("Response"), "Status/code", ""));

            // A non-success reply yields one item holding only the search address and status; its
            // Coordinate is null and its string fields are unset.
            if (status != GeoStatusCode.Success)
                return new List<IGeoData> { new GeoData { SearchAddress = address, Status = status } };

            IFormatProvider provider = new NumberFormatInfo { NumberDecimalSeparator = "." };

            // The coordinates text is split on commas with longitude first: "-0.12,51.5,0" gives
            // Longitude -0.12 and Latitude 51.5. Where several paths are listed, the first one
            // with non-blank text wins, so a Locality directly under AdministrativeArea is
            // preferred to one under SubAdministrativeArea. The empty path for Id reads the "id"
            // attribute of the Placemark itself.
            var selected = (from item in doc.Descendants("Placemark")
                            let coordinates = XDocumentHelper.GetValue(item, "Point/coordinates", "")
                            select new { item, coordinates }
                           ).Select(e => new GeoData
                           {
                               SearchAddress = address,
                               Status = status,
                               Id = XDocumentHelper.GetValue(e.item, "", "id"),
                               Address = XDocumentHelper.GetValue(e.item, "address", ""),
                               Accuracy = (GeoAddressAccuracy)Convert.ToInt16(XDocumentHelper.GetValue(e.item, "AddressDetails", "Accuracy")),
                               Coordinate = new Coordinate
                               {
                                   Latitude = Convert.ToSingle(e.coordinates.Split(',')[1], provider),
                                   Longitude = Convert.ToSingle(e.coordinates.Split(',')[0], provider)
                               },
                               CountryNameCode = XDocumentHelper.GetValue(e.item, "AddressDetails/Country/CountryNameCode", ""),
                               AdministrativeAreaName = XDocumentHelper.GetValue(e.item, "AddressDetails/Country/AdministrativeArea/AdministrativeAreaName", ""),
                               SubAdministrativeAreaName = XDocumentHelper.GetValue(e.item, "AddressDetails/Country/AdministrativeArea/SubAdministrativeArea/SubAdministrativeAreaName", ""),
                               LocalityName = XDocumentHelper.GetValue(e.item, new[] {"AddressDetails/Country/AdministrativeArea/Locality/LocalityName", 
                                                                          "AddressDetails/Country/AdministrativeArea/SubAdministrativeArea/Locality/LocalityName"}, ""),
                               DependentLocalityName = XDocumentHelper.GetValue(e.item, new[]{"AddressDetails/Country/AdministrativeArea/Locality/DependentLocality/DependentLocalityName", 
                                                                          "AddressDetails/Country/AdministrativeArea/SubAdministrativeArea/Locality/DependentLocality/DependentLocalityName"}, ""),
                               ThoroughfareName = XDocumentHelper.GetValue(e.item, new[]{"AddressDetails/Country/AdministrativeArea/Locality/Thoroughfare/ThoroughfareName", 
                                                                          "AddressDetails/Country/AdministrativeArea/Locality/DependentLocality/Thoroughfare/ThoroughfareName", 
                                                                          "AddressDetails/Country/AdministrativeArea/SubAdministrativeArea/Locality/Thoroughfare/ThoroughfareName",
                                                                          "AddressDetails/Country/AdministrativeArea/SubAdministrativeArea/Locality/DependentLocality/Thoroughfare/ThoroughfareName"}, ""),
                               PremiseName = XDocumentHelper.GetValue(e.item, new[]{"AddressDetails/Country/AdministrativeArea/Locality/Thoroughfare/Premise/PremiseName", 
                                                                          "AddressDetails/Country/AdministrativeArea/Locality/DependentLocality/Thoroughfare/Premise/PremiseName", 
                                                                          "AddressDetails/Country/AdministrativeArea/SubAdministrativeArea/Locality/Thoroughfare/Premise/PremiseName",
                                                                          "AddressDetails/Country/AdministrativeArea/SubAdministrativeArea/Locality/DependentLocality/Thoroughfare/Premise/PremiseName"}, ""),
                               PostalCodeNumber = XDocumentHelper.GetValue(e.item, new[]{"AddressDetails/Country/AdministrativeArea/Locality/PostalCode/PostalCodeNumber", 
                                                                          "AddressDetails/Country/AdministrativeArea/Locality/DependentLocality/PostalCode/PostalCodeNumber", 
                                                                          "AddressDetails/Country/AdministrativeArea/SubAdministrativeArea/Locality/PostalCode/PostalCodeNumber",
                                                                          "AddressDetails/Country/AdministrativeArea/SubAdministrativeArea/Locality/DependentLocality/PostalCode/PostalCodeNumber"}, ""),
                           });

            // OfType keeps the query deferred; the downloaded XML is parsed once, but each
            // enumeration rebuilds new GeoData objects.
            return selected.OfType<IGeoData>();
        }

        /// <summary>
        /// Starts an asynchronous search for a list of addresses; the result is passed to the GeoListCompleted event.
        /// </summary>
        /// <param name="address">Address for which to return the coordinates.</param>
        public void GetGeoListAsync(string address)
        {
            var requestUri = new Uri("http://maps.google.com/");

            UriTemplate template = new UriTemplate("maps/geo?q={address}&output={output}&key={key}");

            Uri combinedUri = template.BindByPosition(requestUri, address, "kml", googleMapsKey);

            WebClient webClient = new WebClient();
            // The handler is attached before the download starts so the completion callback cannot
            // be missed.
            webClient.DownloadDataCompleted += webClient_DownloadDataCompleted;
            webClient.DownloadDataAsync(combinedUri);
        }

        private void webClient_DownloadDataCompleted(object sender, DownloadDataCompletedEventArgs e)
        {
            // When the download fails or is cancelled, the error is dropped and GeoListCompleted
            // is not raised, so subscribers hear nothing.
            if (e.Error == null)
            {
                // The reply bytes are decoded as UTF-8 whatever encoding the response declares.
                string geoDataXml = Encoding.UTF8.GetString(e.Result);

                // The search address is not carried into this callback, so every item gets an
                // empty SearchAddress.
                var geoList = ProcessGeoDataXml(geoDataXml, "");

                // With no subscribers the parsed list is simply discarded.
                if (GeoListCompleted != null)
                    GeoListCompleted(this, geoList);
            }
        }
    }
}
