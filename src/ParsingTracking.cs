using System.Linq;
using System.Xml.Linq;

namespace RussianPostTracking
{
    public class ParsingTracking
    {
        public enum DataType
        {
            barcode,
            RegPlace,
            Status,
            RegDate
        }

        // The field of the newest (last) record, or "" when the reply has no record.
        public static string GetData(TrackData trackdata, DataType type)
        {
            XElement record = trackdata.Reply.Root.Elements("Record").LastOrDefault();
            return record == null ? "" : (string)record.Element(type.ToString());
        }
    }
}
