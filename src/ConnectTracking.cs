using System;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace RussianPostTracking
{
    public class ConnectTracking
    {
        // The service address is the setting POCHTA_URL; the tracking number is appended to it.
        public static TrackData ConnectToPochta(Barcode barcode, int i)
        {
            string url = Environment.GetEnvironmentVariable("POCHTA_URL") ?? "http://localhost:8089/";
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                TrackData trackdata = new TrackData();
                trackdata.Reply = XDocument.Parse(client.DownloadString(url + barcode.Items[i]));
                return trackdata;
            }
        }
    }
}
