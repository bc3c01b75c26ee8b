using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using TellaTo.Common.Geocoding;
using Xunit;

namespace Geocoding.Tests
{
    public class GoogleGeoCoderTests
    {
        private readonly GoogleGeoCoder geoCoder = new GoogleGeoCoder("test-key");

        /// <summary>
        /// Starts the stand-in service in stubs/ on a free loopback port and sends the library to it as its proxy.
        /// </summary>
        static GoogleGeoCoderTests()
        {
            var probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            GeoServer.Program.Start(port);
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
        }

        [Fact]
        public void GetGeoData_ReturnsStatusAccuracyAndCoordinatesOfTheAddress()
        {
            IGeoData geoData = geoCoder.GetGeoData("10 Downing Street, London");

            Assert.Equal(GeoStatusCode.Success, geoData.Status);
            Assert.Equal(GeoAddressAccuracy.Street, geoData.Accuracy);
            Assert.Equal(51.503396f, geoData.Coordinate.Latitude);
            Assert.Equal(-0.12764f, geoData.Coordinate.Longitude);
        }

        [Fact]
        public void GetGeoList_ReturnsEveryMatchingPlaceWithItsDetails()
        {
            List<IGeoData> geoList = geoCoder.GetGeoList("London").ToList();

            Assert.Equal(new[] { "p1", "p2", "p3", "p4" }, geoList.Select(g => g.Id));
            Assert.All(geoList, g => Assert.Equal("London", g.SearchAddress));

            // Directly under the administrative area; the parts the place lacks come back as "".
            IGeoData palace = geoList[1];
            Assert.Equal("Buckingham Palace, The Mall, London SW1A 1AA, United Kingdom", palace.Address);
            Assert.Equal(GeoAddressAccuracy.Premise, palace.Accuracy);
            Assert.Equal(51.501364f, palace.Coordinate.Latitude);
            Assert.Equal(-0.14189f, palace.Coordinate.Longitude);
            Assert.Equal(new[] { "GB", "England", "", "London", "", "The Mall", "Buckingham Palace", "SW1A 1AA" }, Details(palace));
        }

        [Fact]
        public void GetGeoList_FindsDetailsUnderSubAdministrativeAreaAndDependentLocality()
        {
            IGeoData avenue = geoCoder.GetGeoList("Champs Élysées Paris").Single();

            Assert.Equal(new[] { "FR", "Île-de-France", "Paris", "Paris", "8e Arrondissement", "Avenue des Champs-Élysées", "", "75008" }, Details(avenue));
        }

        [Fact]
        public void GetGeoList_FindsPremiseUnderSubAdministrativeArea()
        {
            IGeoData station = geoCoder.GetGeoList("Zürich").Single();

            Assert.Equal(new[] { "CH", "Zürich", "Bezirk Zürich", "Zürich", "", "Bahnhofplatz", "Zürich Hauptbahnhof", "8001" }, Details(station));
        }

        [Fact]
        public void GetGeoListAsync_HandsTheListToGeoListCompleted()
        {
            IGeoData[] geoList = null;
            var completed = new ManualResetEvent(false);
            geoCoder.GeoListCompleted += (sender, list) =>
                {
                    geoList = list.ToArray();
                    completed.Set();
                };

            geoCoder.GetGeoListAsync("Zürich");

            // A timeout fails the assertion instead of blocking the run; geoList is only read
            // after the handler has set the event.
            Assert.True(completed.WaitOne(10000));
            IGeoData station = Assert.Single(geoList);
            Assert.Equal("Zürich Hauptbahnhof, Bahnhofplatz, 8001 Zürich, Switzerland", station.Address);
            Assert.Equal(GeoAddressAccuracy.Premise, station.Accuracy);
            Assert.Equal(8.540192f, station.Coordinate.Longitude);
        }

        [Theory]
        [InlineData("Atlantis", GeoStatusCode.UnknownAddress)]
        [InlineData("", GeoStatusCode.MissingQuery)]
        public void NonSuccessReply_GivesOnlyTheSearchAddressAndStatus(string address, GeoStatusCode status)
        {
            Assert.Equal(status, geoCoder.GetGeoData(address).Status);

            IGeoData geoData = Assert.Single(geoCoder.GetGeoList(address));
            Assert.Equal(address, geoData.SearchAddress);
            Assert.Equal(status, geoData.Status);
            Assert.Null(geoData.Id);
            Assert.Null(geoData.Coordinate);
        }

        private static string[] Details(IGeoData geoData)
        {
            return new[]
                       {
                           geoData.CountryNameCode, geoData.AdministrativeAreaName, geoData.SubAdministrativeAreaName, geoData.LocalityName,
                           geoData.DependentLocalityName, geoData.ThoroughfareName, geoData.PremiseName, geoData.PostalCodeNumber
                       };
        }
    }
}
