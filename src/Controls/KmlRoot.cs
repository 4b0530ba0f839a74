/*
 * Builds an in-memory model of a KML document and writes it to a file as indented UTF-8 XML.
 * KmlRoot holds document-level styles, placemarks and folders. Write(string) opens the file and
 * writes the kml root with its namespace declarations and a Document element, then has each style,
 * placemark and folder write itself, in that order. Placemarks and folders point at a Style or
 * StyleMap by writing "#" plus its ID as styleUrl, so the style itself appears in the file only if
 * it was also added to Styles. Numbers go out in the invariant culture, and colours go through
 * ColorToCode.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Text;
using System.Drawing;
using System.Collections.Generic;

namespace FenneVan.Controls
{
    /// <summary>
    /// Root of the model: Name and Open become the Document's name and open elements, and the three
    /// lists supply its children.
    /// </summary>
    public class KmlRoot //top level of KML file
    {
        public string Name = "";
        public bool Open = true;
        /// <summary>
        /// Written before Placemarks and Folders, so every shared Style and StyleMap appears ahead
        /// of the elements that refer to it.
        /// </summary>
        public readonly List<StyleBase> Styles = new List<StyleBase>();
        public readonly List<Placemark> Placemarks = new List<Placemark>();
        public readonly List<Folder> Folders = new List<Folder>();

        /// <summary>
        /// The base Write writes nothing; subclasses override it, and the Placemark geometry and
        /// LookAt helpers derive from it too, to share the same Write signature.
        /// </summary>
        public class StyleBase
        {
            public virtual void Write(XmlTextWriter w) { }
        }
        public class Style : StyleBase
        {
            public string ID = "";
            /// <summary>
            /// Sub-styles such as LineStyle, IconStyle and LabelStyle, written inside this Style
            /// element in list order.
            /// </summary>
            public readonly List<StyleBase> Styles = new List<StyleBase>();

            public override void Write(XmlTextWriter w)
            {
                w.WriteStartElement("Style");
                w.WriteAttributeString("id", ID);
                foreach (StyleBase sb in Styles)
                    sb.Write(w);
                w.WriteEndElement();  //Style
            }
        }
        public class StyleMap : StyleBase
        {
            public string ID = "";
            /// <summary>
            /// Each entry maps a Pair key to a Style, but only a reference "#ID" is written here,
            /// so each mapped Style must also be written on its own, for example through
            /// KmlRoot.Styles.
            /// </summary>
            public readonly Dictionary<string, Style> Urls = new Dictionary<string, Style>();

            public override void Write(XmlTextWriter w)
            {
                w.WriteStartElement("StyleMap");
                w.WriteAttributeString("id", ID);
                // Dictionary keys are unique, so each key gives exactly one Pair.
                foreach (string key in Urls.Keys)
                {
                    w.WriteStartElement("Pair");

                    w.WriteElementString("Key", key);
                    w.WriteElementString("styleUrl", "#" + Urls[key].ID);

                    w.WriteEndElement();  //Pair
                }
                w.WriteEndElement();  //StyleMap
            }
        }
        public class LineStyle : StyleBase
        {
            public Color Color = Color.Black;
            /// <summary>
            /// Written with int.ToString(); an integer has no decimal separator, so the culture
            /// does not change the output.
            /// </summary>
            public int Width = 6;

            public override void Write(XmlTextWriter w)
            {
                w.WriteStartElement("LineStyle");
                // Converted to KML's alpha-blue-green-red hex by ColorToCode.
                w.WriteElementString("color", ColorToCode(Color));
                w.WriteElementString("width", Width.ToString());
                w.WriteEndElement();  //LineStyle
            }
        }
        public class IconStyle : StyleBase
        {
            public float Scale = 0.5F;
            public int Heading = 1;
            public string IconUrl = "";

            public override void Write(XmlTextWriter w)
            {
                w.WriteStartElement("IconStyle");
                // Numbers are written in the invariant culture, because KML takes only '.' as the
                // decimal separator.
                w.WriteElementString("scale", Scale.ToString(CultureInfo.InvariantCulture));
                w.WriteElementString("heading", Heading.ToString());
                w.WriteStartElement("Icon");
                w.WriteElementString("href", IconUrl);
                w.WriteEndElement();  //Icon
                w.WriteEndElement();  //IconStyle
            }
        }
        public class LabelStyle : StyleBase
        {
            /// <summary>
            /// Has no initializer, so it is 0 unless set.
            /// </summary>
            public float Scale;

            public override void Write(XmlTextWriter w)
            {
                w.WriteStartElement("LabelStyle");
                w.WriteElementString("scale", Scale.ToString(CultureInfo.InvariantCulture));
                w.WriteEndElement();  //LabelStyle
            }

        }
        public class Folder
        {
            public string ID = "";
            public string Name = "";
            public bool Visibility = true;
            /// <summary>
            /// Only a Style or StyleMap produces a styleUrl below; any other StyleBase, or null,
            /// writes none.
            /// </summary>
            public StyleBase Style;
            public readonly List<Placemark> Placemarks = new List<Placemark>();

            public void Write(XmlTextWriter w)
            {
                w.WriteStartElement("Folder");
                w.WriteAttributeString("id", ID);

                w.WriteElementString("name", Name);
                // KML booleans are written as "1" or "0".
                w.WriteElementString("visibility", Visibility ? "1" : "0");
                if (Style != null)
                {
                    // Only Style and StyleMap carry an ID, so these are the only two cases that
                    // can be referenced.
                    if (Style is Style) w.WriteElementString("styleUrl", "#" + ((Style)Style).ID);
                    else if (Style is StyleMap) w.WriteElementString("styleUrl", "#" + ((StyleMap)Style).ID);
                }
                foreach (Placemark p in Placemarks)
                    p.Write(w);
                w.WriteEndElement();  //Folder
            }
        }
        public class Placemark
        {
            /// <summary>
            /// DateTime.MinValue is the "not set" marker; any other value writes a TimeStamp.
            /// </summary>
            public DateTime Time = DateTime.MinValue;  //optional
            public string Name;  //optional
            public string Snippet;  //optional
            public string Description;  //optional
            public StyleBase Style;  //optional: can point to Style or StyleMap
            public LookAtInfo LookAt;  //optional
            public PointInfo Point;  //optional
            public LineStringInfo LineString;  //optional
            public GxCoordInfo GxCoord;  //optional

            public void Write(XmlTextWriter w)
            {
                w.WriteStartElement("Placemark");
                // Optional strings are skipped only when null; an empty string still writes an
                // empty element.
                if (Name != null) w.WriteElementString("name", Name);
                if (Snippet != null) w.WriteElementString("snippet", Snippet);
                if (Description != null) w.WriteElementString("description", Description);
                // LookAt must be before TimeStamp
                if (LookAt != null) LookAt.Write(w);
                if (Time != DateTime.MinValue)
                {
                    w.WriteStartElement("TimeStamp");
                    // Local mode writes the time as local time with its UTC offset.
                    w.WriteElementString("when", XmlConvert.ToString(Time, XmlDateTimeSerializationMode.Local));
                    w.WriteEndElement();  //TimeStamp
                }
                if (Style != null)
                {
                    if (Style is Style) w.WriteElementString("styleUrl", "#" + ((Style)Style).ID);
                    else if (Style is StyleMap) w.WriteElementString("styleUrl", "#" + ((StyleMap)Style).ID);
                }
                // Each geometry that is set is written, so a placemark with both Point and
                // LineString set gets both elements.
                if (Point != null) Point.Write(w);
                if (LineString != null) LineString.Write(w);
                if (GxCoord != null) GxCoord.Write(w);
                w.WriteEndElement();  //Placemark
            }

            public class LookAtInfo : StyleBase
            {
                /// <summary>
                /// Starts at 0,0,0 until set.
                /// </summary>
                public KmlCoord coords = new KmlCoord();
                public double heading;
                public double tilt;
                public double range;

                public override void Write(XmlTextWriter w)
                {
                    w.WriteStartElement("LookAt");
                    // Each value is its own element, written in the order longitude, latitude,
                    // altitude, heading, tilt, range.
                    w.WriteElementString("longitude", coords.Longitude.ToString(CultureInfo.InvariantCulture));
                    w.WriteElementString("latitude", coords.Latitude.ToString(CultureInfo.InvariantCulture));
                    w.WriteElementString("altitude", coords.Altitude.ToString(CultureInfo.InvariantCulture));
                    w.WriteElementString("heading", heading.ToString(CultureInfo.InvariantCulture));
                    w.WriteElementString("tilt", tilt.ToString(CultureInfo.InvariantCulture));
                    w.WriteElementString("range", range.ToString(CultureInfo.InvariantCulture));
                    w.WriteEndElement();  //LookAt
                }
            }
            public class PointInfo : StyleBase
            {
                public KmlCoord coords = new KmlCoord();

                public override void Write(XmlTextWriter w)
                {
                    w.WriteStartElement("Point");
                    // This writes longitude first, then latitude, as one tuple separated by commas,
                    // the same as in LineString.
                    w.WriteElementString("coordinates", FormattableString.Invariant($"{coords.Longitude},{coords.Latitude},{coords.Altitude}"));
                    w.WriteEndElement();  //Point
                }
            }
            public class LineStringInfo : StyleBase
            {
                /// <summary>
                /// Both are written as given, so a value other than 0 or 1 reaches the file
                /// unchanged.
                /// </summary>
                public int Extrude = 1;
                public int Tessellate = 1;
                public AltitudeModes AltitudeMode = AltitudeModes.none;
                public readonly List<KmlCoord> Coordinates = new List<KmlCoord>();

                public override void Write(XmlTextWriter w)
                {
                    w.WriteStartElement("LineString");
                    w.WriteElementString("tessellate", Tessellate.ToString());
                    w.WriteElementString("extrude", Extrude.ToString());
                    // none (-1) leaves altitudeMode out; the other enum names are written as they
                    // stand.
                    if (AltitudeMode != AltitudeModes.none)
                        w.WriteElementString("altitudeMode", AltitudeMode.ToString());
                    // The starting capacity assumes about 40 characters per coordinate, to limit
                    // regrowth.
                    StringBuilder sb = new StringBuilder(Coordinates.Count * 40);
                    foreach (KmlCoord coord in Coordinates)
                        sb.AppendFormat(CultureInfo.InvariantCulture, "{0},{1},{2} ", coord.Longitude, coord.Latitude, coord.Altitude);
                    w.WriteElementString("coordinates", sb.ToString());
                    w.WriteEndElement();  //LineString
                }

                /// <summary>
                /// The member names double as the altitudeMode text, so renaming one changes the
                /// output.
                /// </summary>
                public enum AltitudeModes { none = -1, relativeToGround, absolute, relativeToSeaFloor }
            }
            public class GxCoordInfo : StyleBase
            {
                public List<CoordWhen> Coords = new List<CoordWhen>();

                public override void Write(XmlTextWriter w)
                {
                    // Every when element is written first and every gx:coord after, each in list
                    // order, so the i-th time belongs to the i-th coordinate.
                    w.WriteStartElement("gx:Track");

                    foreach (CoordWhen coord in Coords)
                    {
                        // Utc mode converts the time to UTC and writes it with a Z suffix.
                        w.WriteElementString("when", XmlConvert.ToString(coord.Time, XmlDateTimeSerializationMode.Utc));
                    }
                    foreach (CoordWhen coord in Coords)
                    {
                        // Unlike Point and LineString, gx:coord separates longitude, latitude and
                        // altitude with spaces.
                        w.WriteElementString("gx:coord", FormattableString.Invariant($"{coord.Coord.Longitude} {coord.Coord.Latitude} {coord.Coord.Altitude}"));
                    }

                    w.WriteEndElement();  //gx:Track
                }

                public class CoordWhen
                {
                    /// <summary>
                    /// Has no default, so it must be set before Write, which reads its Longitude.
                    /// </summary>
                    public KmlCoord Coord;
                    public DateTime Time;
                }
            }
        }

        public class KmlCoord
        {
            /// <summary>
            /// A plain holder; all three values default to 0.
            /// </summary>
            public double Latitude;
            public double Longitude;
            public double Altitude;
        }

        public void Write(string FileName)
        {
            // Any existing file at this path is deleted before the writer creates a new one.
            if (File.Exists(FileName)) File.Delete(FileName);
            using (XmlTextWriter w = new XmlTextWriter(FileName, Encoding.UTF8))
            {
                w.Formatting = Formatting.Indented;
                w.WriteStartDocument();
                // KML 2.2 is the default namespace, and the next lines declare the gx, kml and
                // atom prefixes as attributes.
                w.WriteStartElement("kml", "http://www.opengis.net/kml/2.2");
                w.WriteAttributeString("xmlns:gx", "http://www.google.com/kml/ext/2.2");
                w.WriteAttributeString("xmlns:kml", "http://www.opengis.net/kml/2.2");
                w.WriteAttributeString("xmlns:atom", "http://www.w3.org/2005/Atom");
                w.WriteStartElement("Document");
                w.WriteElementString("name", Name);
                w.WriteElementString("open", Open ? "1" : "0");
                foreach (StyleBase s in Styles)
                    s.Write(w);
                foreach (Placemark p in Placemarks)
                    p.Write(w);
                foreach (Folder f in Folders)
                    f.Write(w);
                w.WriteEndElement();  //Document
                // WriteEndDocument closes any elements still open before the writer is closed.
                w.WriteEndDocument();
                w.Close();
            }
        }

        public static string ColorToCode(Color c)
        {
            // KML colour is aabbggrr with no prefix, so the bytes go alpha, blue, green, red rather
            // than the RGB order of Color. For example, opaque pure red (A=255,R=255,G=0,B=0)
            // becomes "FF0000FF".
            return string.Format("{0:X2}{1:X2}{2:X2}{3:X2}", c.A, c.B, c.G, c.R);
        }
    }
}
