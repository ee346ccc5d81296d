using System.Xml.Linq;

namespace RussianPostTracking
{
    // The tracking service's reply for one parcel: <History> with its <Record>s, oldest first.
    public class TrackData
    {
        public XDocument Reply;
    }
}
