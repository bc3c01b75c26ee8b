// Stand-in for the maps geocoding service that GoogleGeoCoder downloads from: it answers
// GET /maps/geo?q=ADDRESS&output=csv|kml&key=KEY from the places in gazetteer.txt.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Linq;

namespace GeoServer
{
    public static class Program
    {
        private static readonly XNamespace Kml = "http://earth.google.com/kml/2.0";
        private static readonly XNamespace Xal = "urn:oasis:names:tc:ciq:xsdschema:xAL:2.0";

        public static void Main(string[] args)
        {
            Start(int.Parse(args[0]));
            Console.WriteLine("Geocoding stand-in listening on port " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts answering on the port; the library reaches it as its proxy.
        /// </summary>
        public static void Start(int port)
        {
            string[][] places = File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gazetteer.txt"), Encoding.UTF8)
                                    .Where(line => line != "" && !line.StartsWith("#"))
                                    .Select(line => line.Split('|'))
                                    .ToArray();

            // Mono's HttpListener answers proxy-form requests only under the "*" host.
            var listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port + "/");
            listener.Start();

            new Thread(() =>
                {
                    while (listener.IsListening)
                        Answer(listener.GetContext(), places);
                }) { IsBackground = true }.Start();
        }

        private static void Answer(HttpListenerContext context, string[][] places)
        {
            string query = context.Request.QueryString["q"] ?? "";
            string[] words = Words(query);
            // A place matches only when every query word is among the words of its address,
            // ignoring case; the real service geocodes free text instead of looking words up in a
            // fixed list.
            string[][] matches = places.Where(p => !words.Except(Words(p[0]), StringComparer.OrdinalIgnoreCase).Any()).ToArray();

            // Any non-empty key passes here, unlike the real service, which answers 610 for a key
            // it does not accept.
            int status = words.Length == 0 ? 601
                         : string.IsNullOrEmpty(context.Request.QueryString["key"]) ? 610
                         : matches.Length == 0 ? 602
                         : 200;

            string body;
            if (context.Request.QueryString["output"] == "csv")
            {
                context.Response.ContentType = "text/plain; charset=utf-8";
                body = status == 200
                           ? string.Join(",", status, Accuracy(matches[0]), matches[0][9], matches[0][10])
                           : status + ",0,0,0";
            }
            else
            {
                context.Response.ContentType = "application/xml; charset=utf-8";
                body = new XElement(Kml + "kml",
                           new XElement(Kml + "Response",
                               new XElement(Kml + "name", query),
                               new XElement(Kml + "Status", new XElement(Kml + "code", status)),
                               status == 200 ? matches.Select((p, i) => Placemark(p, "p" + (i + 1))) : null)
                       ).ToString();
            }

            byte[] data = Encoding.UTF8.GetBytes(body);
            context.Response.ContentLength64 = data.Length;
            context.Response.OutputStream.Write(data, 0, data.Length);
            context.Response.Close();
        }

        private static string[] Words(string text)
        {
            return Regex.Split(text, @"\W+").Where(w => w != "").ToArray();
        }

        /// <summary>
        /// The accuracy of the deepest part that the place holds.
        /// </summary>
        private static int Accuracy(string[] p)
        {
            return p[7] != "" ? 9 : p[6] != "" ? 6 : p[8] != "" ? 5 : p[4] != "" ? 4 : p[3] != "" ? 3 : 2;
        }

        private static XElement Placemark(string[] p, string id)
        {
            XElement street = Part("Thoroughfare", p[6], Part("Premise", p[7]));
            XElement postalCode = p[8] == "" ? null : new XElement(Xal + "PostalCode", new XElement(Xal + "PostalCodeNumber", p[8]));
            XElement locality = p[5] == ""
                                    ? Part("Locality", p[4], street, postalCode)
                                    : Part("Locality", p[4], Part("DependentLocality", p[5], street, postalCode));

            return new XElement(Kml + "Placemark", new XAttribute("id", id),
                       new XElement(Kml + "address", p[0]),
                       new XElement(Xal + "AddressDetails", new XAttribute("Accuracy", Accuracy(p)),
                           new XElement(Xal + "Country",
                               new XElement(Xal + "CountryNameCode", p[1]),
                               Part("AdministrativeArea", p[2], p[3] == "" ? locality : Part("SubAdministrativeArea", p[3], locality)))),
                       new XElement(Kml + "Point", new XElement(Kml + "coordinates", p[10] + "," + p[9] + ",0")));
        }

        /// <summary>
        /// An address part named by its value, holding the parts below it; none where the place has no value.
        /// </summary>
        private static XElement Part(string name, string value, params object[] below)
        {
            return value == "" ? null : new XElement(Xal + name, new XElement(Xal + name + "Name", value), below);
        }
    }
}
