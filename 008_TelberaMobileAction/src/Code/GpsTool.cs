/*
 * Holds a latitude and longitude pair and turns it into a map place URL. The same URL form can be
 * parsed back into the two values through a write-only property. Clearing a position is passed to
 * an attached position control, if there is one.
 */
using System;
using System.Globalization;
using Telbera.MobileAction.Controls;
using Telbera.Common.Code;

namespace Telbera.MobileAction.Code
{
    public class GpsTool
    {
        protected const string GpsUrl = "http://www.google.com/maps/place";

        public bool IsSelected { get; set; }
        public float LatitudeValue { get; set; }
        public float LongitudeValue { get; set; }
        public string ButtonText { get; set; } = string.Empty;

        /// <summary>
        /// Each value is formatted with five decimals in the invariant culture, so a latitude of
        /// 52.123456 becomes "52.12346" with a dot separator on any device locale.
        /// </summary>
        public string GpsPosition => $"{GpsUrl}/{LatitudeValue.ToString(@"F5", CultureInfo.InvariantCulture)},{LongitudeValue.ToString(@"F5", CultureInfo.InvariantCulture)}";

        public GpsPositionTool GpsPositionTool { get; set; }

        public string PositionValue
        {
            set
            {
                // The URL prefix is removed, then every slash is removed, then the rest is split
                // on commas. "…/place/52.12346,13.40000" gives the tokens "52.12346" and
                // "13.40000".
                var tokens = value
                    .Replace(GpsUrl, string.Empty)
                    .Replace(@"/", string.Empty)
                    .Split(',');

                // With fewer than two tokens, the current latitude and longitude are left
                // unchanged.
                if (tokens.Length > 1)
                {
                    LatitudeValue = CommonOperations.ToFloat(tokens[0]);
                    LongitudeValue = CommonOperations.ToFloat(tokens[1]);
                }
            }
        }

        public void ClearPosition()
        {
            GpsPositionTool?.ClearGpsPosition();
        }
    }
}
