/*
 * Runs the geocoder against a live service from the command line. The key and address come from
 * the first two arguments. One lookup prints a single result, a second prints every matching
 * place, and a third hands the list to the GeoListCompleted event and blocks until that event
 * fires or the wait runs out. Name and Print only format results for the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using TellaTo.Common.Geocoding;

namespace Example
{
    /// <summary>
    /// Runs the three jobs of <see cref="GoogleGeoCoder" />: dotnet run --project example -- KEY "ADDRESS"
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var geoCoder = new GoogleGeoCoder(args[0]);
            string address = args[1];

            IGeoData geoData = geoCoder.GetGeoData(address);
            Console.WriteLine("GetGeoData: {0}, {1}, {2}, {3}", Name(geoData.Status), geoData.Accuracy, geoData.Coordinate.Latitude, geoData.Coordinate.Longitude);

            Console.WriteLine("GetGeoList:");
            Print(geoCoder.GetGeoList(address));

            // The library raises no event when the download fails, so the wait is bounded.
            var completed = new ManualResetEvent(false);
            // The handler is attached before GetGeoListAsync is called, so a reply that arrives at
            // once is not missed; completed.Set lets the waiting Main go on.
            geoCoder.GeoListCompleted += (sender, geoList) =>
                {
                    Console.WriteLine("GetGeoListAsync:");
                    Print(geoList);
                    completed.Set();
                };
            geoCoder.GetGeoListAsync(address);
            if (!completed.WaitOne(TimeSpan.FromSeconds(30)))
                Console.WriteLine("GetGeoListAsync: no GeoListCompleted event came.");
        }

        /// <summary>
        /// Every name of the status: MissingQuery and MissingAddress share 601.
        /// </summary>
        private static string Name(GeoStatusCode status)
        {
            // Keeps every enum name whose parsed value equals the status, so 601 prints as both of
            // its names joined by a slash; a value with no name gives an empty string.
            return string.Join("/", Enum.GetNames(typeof(GeoStatusCode)).Where(name => Enum.Parse(typeof(GeoStatusCode), name).Equals(status)));
        }

        private static void Print(IEnumerable<IGeoData> geoList)
        {
            foreach (IGeoData item in geoList)
            {
                // Entries of a non-success reply carry no coordinate, so empty text is printed in
                // its place.
                Console.WriteLine("  {0} {1} ({2}, {3}): {4}, {5}", item.Id, item.Address, item.Accuracy, Name(item.Status),
                                  item.Coordinate == null ? "" : item.Coordinate.Latitude + ", " + item.Coordinate.Longitude, item.SearchAddress);
                Console.WriteLine("    {0} | {1} | {2} | {3} | {4} | {5} | {6} | {7}", item.CountryNameCode, item.AdministrativeAreaName,
                                  item.SubAdministrativeAreaName, item.LocalityName, item.DependentLocalityName,
                                  item.ThoroughfareName, item.PremiseName, item.PostalCodeNumber);
            }
        }
    }
}
