using System;
using System.Linq;
using System.Xml.Linq;

namespace TellaTo.Common.Geocoding
{
    /// <summary>
    /// Helper class for <see cref="System.Xml.Linq.XDocument" /> class.
    /// </summary>
    internal static class XDocumentHelper
    {
        /// <summary>
        /// Gets the value of the list of the paths or the xml attribute.
        /// </summary>
        /// <param name="parentElement">The parent element.</param>
        /// <param name="xmlElementPaths">The list of xml element paths.</param>
        /// <param name="xmlAttributeName">Name of the xml attribute.</param>
        /// <returns></returns>
        public static string GetValue(XElement parentElement, string[] xmlElementPaths, string xmlAttributeName)
        {
            // Paths are tried in the order given, and the first one with a non-blank value wins.
            // List the preferred or most specific layout first.
            foreach (var xmlElementPath in xmlElementPaths)
            {
                var elemValue = GetValue(parentElement, xmlElementPath, xmlAttributeName);

                // A value that is only whitespace counts as missing and moves on to the next path.
                // A value that passes is returned untrimmed.
                if (elemValue.Trim() != "")
                {
                    return elemValue;
                }
            }

            // When every path is absent or blank, the result is an empty string, never null.
            return "";
        }

        /// <summary>
        /// Gets the value of the path or the xml attribute.
        /// </summary>
        /// <param name="parentElement">The parent element.</param>
        /// <param name="xmlElementPath">The xml element path.</param>
        /// <param name="xmlAttributeName">Name of the xml attribute.</param>
        /// <returns></returns>
        public static string GetValue(XElement parentElement, string xmlElementPath, string xmlAttributeName)
        {
            String result;

            string[] xmlElementPaths = xmlElementPath.Split('/');
            var elem = parentElement;

            // Empty segments are skipped, so an empty path or stray slashes resolve to the parent
            // element itself. This is how an attribute of the parent is read.
            foreach (string xmlElem in xmlElementPaths.Where(n => n != ""))
            {
                elem = elem.Element(xmlElem);

                // A missing step ends the walk with an empty string rather than null.
                if (elem == null)
                {
                    return "";
                }
            }

            if (string.IsNullOrEmpty(xmlAttributeName))
            {
                // Element text includes the text of all its descendants.
                result = elem.Value;
            }
            else
            {
                var attr = elem.Attribute(xmlAttributeName);

                result = attr == null ? "" : attr.Value;
            }

            return result;
        }
    }
}
