/*
 * Holds one itinerary's start and destination names and addresses, its distance, travel time and
 * steps, all as strings with plain get/set access and no checks.
 */
namespace Planet.Torvovel.TimeClock.Reporting
{
    class ItineraryDetail
    {
        private string _startLocation;
        private string _startAddress;
        private string _destinationLocation;
        private string _destinationAddress;
        /// <summary>
        /// Distance is kept as text, so this class does no unit handling or arithmetic; whatever
        /// string a caller sets is returned as is.
        /// </summary>
        private string _distance;
        private string _travelTime;
        /// <summary>
        /// Steps is a single string, not a list; any field left unset reads back as null.
        /// </summary>
        private string _steps;

        public string StartLocation
        {
            get { return _startLocation; }
            set { _startLocation = value; }
        }

        public string StartAddress
        {
            get { return _startAddress; }
            set { _startAddress = value; }
        }

        public string DestinationLocation
        {
            get { return _destinationLocation; }
            set { _destinationLocation = value; }
        }

        public string DestinationAddress
        {
            get { return _destinationAddress; }
            set { _destinationAddress = value; }
        }

        public string Distance
        {
            get { return _distance; }
            set { _distance = value; }
        }

        public string TravelTime
        {
            get { return _travelTime; }
            set { _travelTime = value; }
        }

        public string Steps
        {
            get { return _steps; }
            set { _steps = value; }
        }
    }
}
