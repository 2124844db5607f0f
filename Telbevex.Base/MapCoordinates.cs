using System;
using System.Globalization;

namespace Telbevex.Base
{
    /// <summary>
    /// The coordinate class can hold and convert longitude and latitude coordinates to eastings, nothings etc.
    /// Use on the fly by supplying a valid format into New 
    /// </summary>
    public class MapCoordinates
    {
        #region Enums
        public enum enFormat
        {
            LatLong = 0,
            UTM = 1
        }

        public enum enSpatialPortalData
        {
            Synched = 0,
            Live = 1
        }

        #endregion

        #region "MapCoordinates Properties"
        //Declare local variables
        double m_Lat;
        double m_Long;
        double m_Alt;
        string m_Hem;
        int m_Zone;
        double m_Northing;
        double m_Easting;

        //MapCoordinate specific WGS-84 Related constants
        double sm_a = 6378137.0;
        /// <summary>
        /// sm_a and sm_b are the WGS-84 semi-axes in metres. The meridian series and both
        /// projections derive their coefficients from them, so changing either changes every
        /// result.
        /// </summary>
        double sm_b = 6356752.314;
        double sm_EccSquared = 6.69437999013e-03;
        /// <summary>
        /// UTM scale factor on the central meridian. Easting and northing are multiplied by it
        /// after projection and divided by it before the inverse.
        /// </summary>
        double UTMScaleFactor = 0.9996;

        //Properties that allow read / write
        public double Latitude
        {
            get
            {
                // Rounded on read only: 5 decimals of a degree is about 1.1 m of latitude. The
                // stored value keeps full precision, and setting it does not recompute Easting,
                // Northing or Zone.
                return Math.Round(m_Lat, 5);
            }
            set
            {
                m_Lat = value;
            }
        }

        public double Longitude
        {
            get { return Math.Round(m_Long, 5); }
            set
            {
                m_Long = value;
            }
        }

        public double Altitude
        {
            get { return Math.Round(m_Alt, 5); }
            set
            {
                m_Alt = value;
            }
        }

        /// <summary>
        /// Holds "N" or "S" after a lat/long New. After a UTM New it holds the caller's text
        /// upper-cased but not trimmed.
        /// </summary>
        public string Hemisphere
        {
            get { return m_Hem; }
            set
            {
                m_Hem = value;
            }
        }

        public int Zone
        {
            get { return m_Zone; }
            set
            {
                m_Zone = value;
            }
        }
        
        public double Northing
        {
            // Rounded to 0.1 m on read. Setting Northing or Easting does not recompute Latitude or
            // Longitude; only New does.
            get { return Math.Round(m_Northing, 1); }
            set
            {
                m_Northing = value;
            }
        }

        public double Easting
        {
            get { return Math.Round(m_Easting, 1); }
            set
            {
                m_Easting = value;
            }
        }

        #endregion

        #region "MapCoordinate Public Methods"
        
        /// <summary>
        /// Initiate a new MapCoordinate object..
        /// </summary>
        /// <param name="lat">Provide the latitude and format (e.g. N or S)</param>
        /// <param name="long">Provide the longitude and format (e.g. E or W)</param>
        /// <param name="alt">Provide the altitude of the point (m above sea level)</param>
        public void New(string lat, string @long, string alt)
        {
            //Catch runtime errors
            try
            {
                // Each value passes through CheckText first. Empty or unparseable text becomes 0,
                // and text with a degree sign is converted from degrees, minutes and seconds. Null
                // text throws and is rethrown.
                m_Lat = Convert.ToDouble(CheckText(lat), CultureInfo.InvariantCulture);

                m_Long = Convert.ToDouble(CheckText(@long), CultureInfo.InvariantCulture);

                // Altitude is only stored and plays no part in the conversion.
                m_Alt = Convert.ToDouble(CheckText(alt), CultureInfo.InvariantCulture);

                //Convert the UTM coordinates
                LatLonToUTMXY(m_Lat, m_Long);
            }
            catch (OverflowException)
            {
                // Only an overflow is absorbed, and it resets every field to zero with hemisphere
                // "S". Any other exception propagates, leaving the fields assigned so far in
                // place.
                m_Lat = 0; m_Long = 0; m_Alt = 0; m_Easting = 0; m_Northing = 0; m_Zone = 0; m_Hem = "S";
            }
            catch (Exception ex)
            {
                //Re - throw the error
                throw ex;
            }
        }

        /// <summary>
        /// Initiate a new MapCoordinate object..
        /// </summary>
        /// <param name="easting">Provide the easting in utm format (integer or double type allowed)</param>
        /// <param name="northing">Provide the northing in utm format (integer or double type allowed)</param>
        /// <param name="zone">Provide the easting in utm format (Integer type allowed between 1 and 60 inclusively)</param>
        /// <param name="hemisphere">Provide the hemisphere using N for north and S for south</param>
        public void New(string easting, string northing, string zone, string hemisphere)
        {
            //Catch runtime errors

            try
            {
                m_Easting = Convert.ToDouble(CheckText(easting), CultureInfo.InvariantCulture);

                m_Northing = Convert.ToDouble(CheckText(northing), CultureInfo.InvariantCulture);

                // The zone must be a whole number. CheckText accepts "12.5" as a number, but
                // Convert.ToInt32 then throws FormatException. A zone too large for int overflows
                // and resets the point.
                m_Zone = Convert.ToInt32(CheckText(zone));

                // Stored before conversion and not trimmed. The south test below does trim, so "
                // S" counts as south, and any text other than S is treated as north.
                m_Hem = hemisphere.ToUpper();

                // Altitude is not touched on this path and keeps whatever the previous call left.
                UTMXYToLatLon(m_Easting, m_Northing, m_Zone, ((hemisphere.Trim().ToUpper() == "S")));
            }
            catch (OverflowException)
            {
                m_Lat = 0; m_Long = 0; m_Alt = 0; m_Easting = 0; m_Northing = 0; m_Zone = 0; m_Hem = "S";
            }
            catch (Exception ex)
            {
                //Re - throw the error
                throw ex;
            }
        }

        #endregion

        #region "MapCoordinate Private Methods"

        string CheckText(string s)
        {
            // Null text throws here. Empty text counts as zero.
            if (s.Length == 0)
                return "0";

            double test;
            if (s.Contains("°"))
            {
                //try to convert if degree sign is here
                s = ConvertLatLong(s).ToString(CultureInfo.InvariantCulture);
            }
            else if (!double.TryParse(s, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out test))
            {
                // Text that is not a number in invariant culture becomes 0 rather than an error.
                return "0";
            }

            return s;
        }

        /// <summary>
        /// Convert 51º57'58.27"N to double.
        /// </summary>
        /// <returns>
        /// Converts it with N/E being positive and S/W being negative.
        /// </returns>
        double ConvertLatLong(string s)
        {
            // Expects degrees, minutes, seconds and a direction in that order, e.g. 51°57'58.27"N
            // = 51 + 57/60 + 58.27/3600 = 51.96619. A missing separator makes an index or parse
            // fail, and the method returns 0.
            try
            {
                string[] values = s.Split('°');
                double deg = Convert.ToDouble(values[0], CultureInfo.InvariantCulture);

                values = values[1].Split('\'');
                double minute = Convert.ToDouble(values[0], CultureInfo.InvariantCulture);

                values = values[1].Split('"');
                double sec = Convert.ToDouble(values[0], CultureInfo.InvariantCulture);
                string dir = values[1];

                double result = deg + (minute / 60) + (sec / 3600);

                // Only trailing whitespace is trimmed and the match is case-sensitive. "S" and "W"
                // negate; anything else, including lowercase, stays positive.
                if (dir.TrimEnd() == "S" || dir.TrimEnd() == "W")
                    result = -result;

                return result;
            }
            catch (Exception)
            {
                return 0;
            }
        }
        
        /// <summary>
        /// Meridian arc from the equator to latitude phi (radians), in metres, as a series in n =
        /// (a-b)/(a+b), about 0.00168 here. phi = 0 gives 0, and phi = pi/2 gives about 10,002 km.
        /// </summary>
        double ArcLengthOfMeridian(double phi)
        {
            //Computes! the! ellipsoidal! distance! from! the! equator! to! a! point! at! a!
            //given! latitude.!!
            //n! -! third! flattening!
            //phi! -! Latitude!of!point,!in!radians.!
            //Globals:!
            //sm_A! -! Ellipsoid!model!major!axis.!
            //sm_B! -!Ellipsoid!model!minor!axis.!

            //Returns the ellipsoidal! distance! from! the! equator! to! a! point! at! a!
            //given!latitude!in!meters.!
            double alpha, beta, gamma, delta, epsilon, n;
            double result;

            n = (sm_a-sm_b)/(sm_a+sm_b);
            // This prefactor must match beta in FootpointLatitude, which inverts this series.
            result = ((sm_a+sm_b)/2)*(1 + (Math.Pow(n,2)/4) + (Math.Pow(n,4)/64));
            alpha = ((-3.0 * n)/2) + ((9.0 * Math.Pow(n,3.0)) / 16.0) + ((-3.0 * Math.Pow(n,5.0)) / 32.0);
            beta = ((15.0 * Math.Pow(n,2.0)) / 16.0) + ((-15.0 * Math.Pow(n,4.0)) / 32.0);
            gamma = ((-35.0 * Math.Pow(n,3.0)) / 48.0) + ((105.0 * Math.Pow(n,5.0)) / 256.0);
            delta = (315.0 * Math.Pow(n,4.0)) / 512.0; 
            epsilon = result * (phi + (alpha * Math.Sin(2.0*phi)) + (beta * Math.Sin(4.0*phi)) + (gamma * Math.Sin(6.0*phi)) + (delta * Math.Sin(8.0*phi)));

            return epsilon;
        }

        /// <summary>
        /// Zone 1 gives -177 degrees, zone 30 gives -3 and zone 31 gives 3; the result is in
        /// radians.
        /// </summary>
        double UTMCentralMeridian(double zone)
        {
            //!Determines!the!central!meridian!for!the!given!UTM!zone.!
            //!zone! -! An!integer!value! designating! the!UTM!zone,! range![1,60].!
            //!Returns!the!central!meridian!for!the!given!UTM!zone,!in!radians.!
            double cmeridian = ToRadians((-183.0) + (zone * 6.0));

            return cmeridian;
        }

        double FootpointLatitude(double y)
        {
            //Computes! the! footpoint! latitude! for! use! in! converting! transverse!
            //Mercator!coordinates!to!ellipsoidal!coordinates.!


            //y ! -! The! UTM! northing! coordinate,! in! meters.

            double n, alpha, beta, gamma, delta, epsilon, result;

            n = (sm_a - sm_b) / (sm_a + sm_b);
            beta = ((sm_a+sm_b)/2)*(1+(Math.Pow(n,2)/4) + (Math.Pow(n,4)/64));
            // alpha is y divided by the same prefactor as in ArcLengthOfMeridian. The sine terms
            // correct it to the latitude whose meridian arc equals y, in radians.
            alpha = y / beta;
            gamma = ((3.0 * n) / 2.0) + ((-27.0 * Math.Pow(n,3.0))/ 32.0) + ((269.0 * Math.Pow(n,5.0)) / 512.0); 
            delta = ((21.0 * Math.Pow(n,2.0)) / 16.0) + ((-55.0 * Math.Pow(n,4.0))/ 32.0); 
            epsilon = ((151.0 * Math.Pow(n,3.0)) / 96.0) + ((-417.0 * Math.Pow(n,5.0))/ 128.0); 
            result = ((1097.0 * Math.Pow(n,4.0)) / 512.0);

            double retVal = alpha + (gamma * Math.Sin(2.0 * alpha)) + (delta * Math.Sin(4.0 * alpha)) + (epsilon * Math.Sin(6.0 * alpha)) + (result * Math.Sin(8.0 * alpha));
            return retVal;
        }

        /// <summary>
        /// Writes the unscaled transverse Mercator x and y straight into m_Easting and m_Northing,
        /// so LatLonToUTMXY must apply the scale factor and false easting afterwards. The series
        /// assumes l is small, as within one 6-degree zone (at most about 0.052 rad).
        /// </summary>
        void MapLatLonToXY(double phi, double lambda, double lambda0)
        {
            //!Converts! a! latitude/longitude! pair! to! x! and! y! coordinates! in! the!
            //!Transverse!Mercator!projection.!Note!that!transverse!Mercator!is!not!
            //!the!same!as!UTM;!a!scale!factor!is!required!to!convert!between!them.!

            //!phi! -! Geodetic!latitude!of!the!point,!in!radians.!!
            //!lambda! -! Geodetic!longitude!of!the!point,!in!radians.! 
            //!lambda0! -! Geodetic!longitude!of!the!central!meridian,!in!radians.!
            //!x! -! The!x!coordinate!of!the!computed!point.!
            //!y! -! The!y!coordinate!of!the!computed!point.!!
            double epsilon, nu2, n, t, l, l3coef, l4coef, l5coef, l6coef, l7coef, l8Coef;

            //Precalculate!nu2!
            epsilon = ((Math.Pow(sm_a,2.0)- Math.Pow(sm_b,2.0))/Math.Pow(sm_b,2.0))* Math.Pow(Math.Cos(phi),2.0);
            // epsilon holds ((a²-b²)/b²)·cos²φ, and nu2 holds the radius of curvature
            // a²/(b·√(1+epsilon)) that scales every term below.
            nu2 = (Math.Pow(sm_a,2.0)/(sm_b* Math.Sqrt(1.0 +epsilon)));

            //!Precalculate!n!
            t = Math.Tan(phi);

            double t2, t4, t6;

            t2 = t * t;
            t4 = t2 * t2;
            t6 = t * t * t * t * t * t;

            //!Precalculate!l!
            l = lambda -lambda0;

            //!Precalculate!coefficients!for!l**n!in!the!equations!below!
            l3coef = 1.0 - t2 + epsilon;
            l4coef = 5.0 - t2 + 9.0 * epsilon + 4.0 * (epsilon * epsilon);
            l5coef = 5.0 - 18.0 * t2 + (t4) + 14.0 * epsilon - 58.0 * t2 * epsilon;
            l6coef = 61.0 - 58.0 * t2 + (t4) + 270.0 * epsilon - 330.0 * t2 * epsilon;
            l7coef = 61.0 - 479.0 * t2 + (179.0 * (t4)) - t6;
            l8Coef = 1385.0 - 3111.0 * t2 + 543.0*(t4) - t6; 

            //Calculate!easting!(x)!
            m_Easting = nu2 * Math.Cos(phi)*l + (nu2/6.0 * Math.Pow(Math.Cos(phi),3.0)*l3coef * Math.Pow(l,3.0)) + (nu2/120.0*Math.Pow(Math.Cos(phi),5.0)*l5coef*Math.Pow(l,5.0)) + (nu2/5040.0*Math.Pow(Math.Cos(phi),7.0)*l7coef*Math.Pow(l,7.0));

            //!Calculate!Northing!(y)

            m_Northing = ArcLengthOfMeridian(phi) + (t / 2.0 *nu2 *Math.Pow(Math.Cos(phi),2.0) *Math.Pow(l,2.0)) + (t/24.0*nu2*Math.Pow(Math.Cos(phi),4.0)*l4coef*Math.Pow(l,4.0)) + (t/720.0 * nu2 *Math.Pow(Math.Cos(phi),6.0)*l6coef*Math.Pow(l,6.0)) + (t/40320.0 *nu2 * Math.Pow(Math.Cos(phi),8.0)*l8Coef*Math.Pow(l,8));
        }

        /// <summary>
        /// Writes m_Lat and m_Long in radians. UTMXYToLatLon converts them to degrees afterwards,
        /// so the fields hold radians in between.
        /// </summary>
        void MapXYToLatLon(double x, double y, double lambda0)
        {
            //! !Converts x and y coordinates in the Transverse Mercator projection to
            //! !latitude/longitude pair. Note that Transverse Mercator is not
            //! !the same as UTM; a scale factor is required to convert between them.!


            //!Input:!
            //!x!!!!!-!The!easting!!coordinate!(meters).!
            //!y!!!!!-!The!northing!coordinate!(meters).!
            //!lambda0!-!Longitude!of!the!central!meridian!(radians).!
            //!Output:!
            //!Latitude!and!longitude!in!radians.!
            
            double phif, nuf2, ep2, tf, tf2, tf4, cf,x1frac, x2frac, x3frac, x4frac, x5frac, x6frac, x7frac, x8frac, x2poly, x3poly, x4poly, x5poly, x6poly, x7poly, x8poly;

            //!Get!the!value!of!phif,!the!footpoint!latitude.!
            phif = FootpointLatitude(y);

            //!Precalculate!ep2!
            ep2 = (Math.Pow(sm_a, 2.0) - Math.Pow(sm_b, 2.0)) / Math.Pow(sm_b, 2.0);

            //!Precalculate!cos(phif)!
            cf = Math.Cos(phif);

            //!Precalculate!nuf2!
            nuf2 = ep2 * Math.Pow(cf, 2.0);

            //!Precalculate!Nf!and!initialize!Nfpow!

            double Nf = Math.Pow(sm_a, 2.0) / (sm_b * Math.Sqrt(1.0 + nuf2));
            // Nfpow is multiplied by Nf once before each fraction below. The steps must stay in
            // this order so that x2frac uses Nf² and each later fraction one power more, up to Nf⁸
            // in x8frac.
            double Nfpow = Nf;

            //Precalculate!tf!
            tf = Math.Tan(phif);
            tf2 = tf * tf;
            tf4 = tf2 * tf2;

            //Precalculate!fractional!coefficients!for!x**n!in!the!equations!
            // below!to!simplify!the!expressions!for!latitude!and!longitude.!

            x1frac = 1.0 / (Nfpow * cf);

            Nfpow *= Nf;   //! ! !now!equals!Nf**2)!
            x2frac = tf / (2.0 * Nfpow);

            Nfpow *= Nf;   //!!!!now!equals!Nf**3)!
            x3frac = 1.0 / (6.0 * Nfpow * cf);

            Nfpow *= Nf;   //!!!!now!equals!Nf**4)!
            x4frac = tf / (24.0 * Nfpow);

            Nfpow *= Nf;   //!!!!now!equals!Nf**5)!
            x5frac = 1.0 / (120.0 * Nfpow * cf);

            Nfpow *= Nf;   //!!!!now!equals!Nf**6)!
            x6frac = tf / (720.0 * Nfpow);

            Nfpow *= Nf;   //!!!!now!equals!Nf**7)!
            x7frac = 1.0 / (5040.0 * Nfpow * cf);

            Nfpow *= Nf;   //!!!!now!equals!Nf**8)!
            x8frac = tf / (40320.0 * Nfpow);

            //!Precalculate!polynomial!coefficients!for!x**n.!
            //!-!x**1!does!not!have!a!polynomial!coefficient.!

            x2poly = -1.0 - nuf2;

            x3poly = -1.0 - 2 * tf2 - nuf2;

            x4poly = 5.0 + 3.0 * tf2 + 6.0 * nuf2 - 6.0 * tf2 * nuf2
                    - 3.0 * (nuf2 * nuf2) - 9.0 * tf2 * (nuf2 * nuf2);

            x5poly = 5.0 + 28.0 * tf2 + 24.0 * tf4 + 6.0 * nuf2 + 8.0 * tf2 * nuf2;

            x6poly = -61.0 - 90.0 * tf2 - 45.0 * tf4 - 107.0 * nuf2
                   + 162.0 * tf2 * nuf2;

            x7poly = -61.0 - 662.0 * tf2 - 1320.0 * tf4 - 720.0 * (tf4 * tf2);

            x8poly = 1385.0 + 3633.0 * tf2 + 4095.0 * tf4 + 1575 * (tf4 * tf2);

            //!Calculate!latitude
            m_Lat = phif + x2frac * x2poly * (x * x) +
            x4frac * x4poly * Math.Pow(x, 4.0) +
            x6frac * x6poly * Math.Pow(x, 6.0) +
            x8frac * x8poly * Math.Pow(x, 8.0);

            //!Calculate!longitude!
            m_Long = lambda0 + x1frac * x+ x3frac * x3poly * Math.Pow(x,
                        3.0) + x5frac * x5poly * Math.Pow(x, 5.0) +
                        x7frac * x7poly * Math.Pow(x, 7.0);
        }

        /// <summary>
        /// Needs m_Lat set beforehand, because the hemisphere is taken from the field rather than
        /// from the lat argument.
        /// </summary>
        void LatLonToUTMXY(double lat, double lon)
        {
            //!Converts a latitude/longitude pair to x and y coordinates in the
            //!Universal Transverse Mercator coordinate system.

            //!Lat! -! Latitude! of!the!point,!in!degrees.!
            //!lon! -! Longitude!of!the!point,!in!degrees.!
            double xy0, xy1;

            // The zone comes from longitude alone: floor((lon + 180) / 6) + 1. For example, lon
            // -0.5 gives floor(29.92) + 1 = 30, and lon 3.2 gives 31.
            m_Zone = (int)(Math.Round(Math.Floor((lon + 180.0) / 6.0) + 1.0));

            //!Compute!the!central!meridian!for!the!zone


            MapLatLonToXY(ToRadians(lat), ToRadians(lon), UTMCentralMeridian(m_Zone));

            //!Adjust!easting!and!Northing!for!UTM!system!
            xy0 = m_Easting * UTMScaleFactor + 500000.0;

            // A point on the central meridian projects to x = 0 and so gets easting 500000.
            m_Easting = xy0;

            xy1 = m_Northing * UTMScaleFactor;

            m_Northing = xy1;

            // Southern points project to negative y, and adding 10,000,000 m gives the southern
            // false northing. For example, y = -1,000,000 scales to -999,600 and becomes
            // 9,000,400.
            if (xy1 < 0.0)
                m_Northing = xy1 + 10000000.0;

            // Latitude 0 counts as north.
            if (m_Lat < 0)
            {
                m_Hem = "S";
            }
            else
            {
                m_Hem = "N";
                }

        }

        /// <summary>
        /// Inverse of LatLonToUTMXY: removes the false easting and northing and then the scale
        /// factor before the series. Easting 500000 gives x = 0, so the longitude is the zone's
        /// central meridian.
        /// </summary>
        void UTMXYToLatLon(double x, double y, double zone, bool southhemi)
        {
            //!Converts x and y coordinates in the Universal TransverseMercator
            //!projection to a latitude/longitude pair.
            //!x! -! The! easting! of!the!point,!in!meters.!
            //!y! -! The! northing! of! the! point,! in! meters.!
            //!zone! -! The!UTM! zone! in!which! the! point! lies.!
            //! southhemi - True if the point is in the southern hemisphere.


            //!Remove!the!500,000!meter!false!easting!and!the!scale!factor.


            x = x - 500000;
            x = x / UTMScaleFactor;

            //!If!in!southern!hemisphere,!adjust!y!accordingly.!!
            if (southhemi)
                y = y - 10000000; 

            y = y / UTMScaleFactor;

            double cmeridian = UTMCentralMeridian(zone);
            MapXYToLatLon(x, y, cmeridian);

            // MapXYToLatLon leaves radians in the fields, so convert here exactly once.
            m_Lat = ToDegrees(m_Lat);
            m_Long = ToDegrees(m_Long);
        }

        #endregion

        #region "MapCoordinate Math Helper Methods"

        /// <summary>
        /// Convert degrees to radians
        /// </summary>
        /// <param name="value">Value to convert</param>
        /// <returns></returns>
        double ToRadians(double value)
        {
            return ((Math.PI / 180) * value);
        }

        double ToDegrees(double value)
        {
            return (180 / Math.PI) * value;
        }

        #endregion
    }
}
