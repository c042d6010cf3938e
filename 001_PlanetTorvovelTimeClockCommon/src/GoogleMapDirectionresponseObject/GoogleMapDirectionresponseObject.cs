/*
 * Holds a reply from the Google Maps Directions service as plain data contracts, so a
 * data-contract JSON serializer can fill them and code can read them back. Data flows down one
 * tree: DirectionsResult holds routes, each DirectionsRoute holds legs, and each DirectionsLeg
 * holds steps. Bounds, Polyline, ValueTextPair and LatLng are the leaf shapes those levels share.
 * The types carry no behaviour and no shared state. Every member is an auto-property marked
 * DataMember with no Name, so the lower-case member names, underscores included, are the keys
 * matched on input.
 */
#region Using Directives

using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Data.SqlClient;

#endregion

namespace Planet.Torvovel.TimeClock.Common.GoogleMapDirectionresponseObject
{
    [DataContract()]
    public class DirectionsResult
    {
        /// <summary>
        /// No initializer creates this list, so it stays null when the input has no routes key;
        /// check it before iterating.
        /// </summary>
        [DataMember()]
        public List<DirectionsRoute> routes
        {
            get;
            set;
        }
        [DataMember()]
        public string status
        {
            get;
            set;
        }
    }

    [DataContract()]
    public class DirectionsRoute
    {
        [DataMember()]
        public Bounds bounds
        {
            get;
            set;
        }
        [DataMember()]
        public string copyrights
        {
            get;
            set;
        }
        [DataMember()]
        public List<DirectionsLeg> legs
        {
            get;
            set;
        }
        /// <summary>
        /// The whole route's path is kept as encoded text in points, and no member here decodes it.
        /// </summary>
        [DataMember()]
        public Polyline overview_polyline
        {
            get;
            set;
        }
        [DataMember()]
        public string summary
        {
            get;
            set;
        }
        [DataMember()]
        public List<string> warnings
        {
            get;
            set;
        }
        [DataMember()]
        public List<int> waypoint_order
        {
            get;
            set;
        }
    }
    [DataContract()]
    public class DirectionsLeg
    {
        /// <summary>
        /// ValueTextPair keeps value as a string, so distances and durations must be parsed before
        /// they are summed across legs or steps; text is the display form.
        /// </summary>
        [DataMember()]
        public ValueTextPair distance
        {
            get;
            set;
        }
        [DataMember()]
        public ValueTextPair duration
        {
            get;
            set;
        }
        [DataMember()]
        public string end_address
        {
            get;
            set;
        }
        [DataMember()]
        public LatLng end_location
        {
            get;
            set;
        }
        [DataMember()]
        public string start_address
        {
            get;
            set;
        }
        [DataMember()]
        public LatLng start_location
        {
            get;
            set;
        }
        [DataMember()]
        public List<DirectionsStep> steps
        {
            get;
            set;
        }
        [DataMember()]
        public List<int> via_waypoint
        {
            get;
            set;
        }
    }
    [DataContract()]
    public class DirectionsStep
    {
        [DataMember()]
        public ValueTextPair distance
        {
            get;
            set;
        }
        [DataMember()]
        public ValueTextPair duration
        {
            get;
            set;
        }
        [DataMember()]
        public LatLng end_location
        {
            get;
            set;
        }
        /// <summary>
        /// Holds markup as received, not plain text.
        /// </summary>
        [DataMember()]
        public string html_instructions
        {
            get;
            set;
        }
        [DataMember()]
        public Polyline polyline
        {
            get;
            set;
        }
        [DataMember()]
        public LatLng start_location
        {
            get;
            set;
        }
        [DataMember()]
        public string travel_mode
        {
            get;
            set;
        }
    }
    [DataContract()]
    public class Bounds
    {
        /// <summary>
        /// The two corners together describe the box given for the route.
        /// </summary>
        [DataMember()]
        public LatLng northeast
        {
            get;
            set;
        }
        [DataMember()]
        public LatLng southwest
        {
            get;
            set;
        }
    }
    [DataContract()]
    public class Polyline
    {
        [DataMember()]
        public string levels
        {
            get;
            set;
        }
        [DataMember()]
        public string points
        {
            get;
            set;
        }
    }
    [DataContract()]
    public class ValueTextPair
    {
        [DataMember()]
        public string value
        {
            get;
            set;
        }
        [DataMember()]
        public string text
        {
            get;
            set;
        }
    }

    [DataContract()]
    public class LatLng
    {
        /// <summary>
        /// Both coordinates default to 0 when missing, and 0,0 is a real position, so an absent
        /// value can't be told apart from that point.
        /// </summary>
        [DataMember()]
        public double lat
        {
            get;
            set;
        }
        [DataMember()]
        public double lng
        {
            get;
            set;
        }
    }
}
