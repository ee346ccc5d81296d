/*
 * Watches a list of postal tracking numbers and raises a tray balloon when a shipment's status
 * text changes. It reads barcodes from barcode.txt in the working directory, then for each index
 * it queries the tracking service with ConnectTracking and pulls fields out with ParsingTracking.
 * A first pass logs each shipment and stores its barcode and status in two parallel arrays that
 * share an index. After that, an endless loop repeats the query every thirty minutes, compares
 * each result against the stored status and then overwrites it.
 */
using System;
using System.Threading;
using System.Drawing;
using RussianPostTracking;

namespace RussianPostNotify
{
    class Program
    {
        static void Main(string[] args)
        {
            // Placeholders only: both arrays are replaced once size is known.
            string[] TrackBarcode = new string[0];
            string[] TrackStatus = new string[0];


            Interface ri = new Interface();
            // The tray icon is created before any work so the balloon tips below have somewhere to
            // appear.
            ri.NewNotifyIcon("Нотификатор", new Icon(SystemIcons.WinLogo, 40, 40), ri.NotifyIcon_ShowClose);

            // Each line of the file is split on '=' by ReadFilesBarcode.
            Barcode barcode = ri.ReadFilesBarcode(Environment.CurrentDirectory + "\\barcode.txt", '=');
            // The loop count is one less than the length of the array Gets returns, so a result of
            // length 4 scans indices 0 to 2.
            int size = ri.Gets(barcode, Interface.DateType.barcode).Length - 1;

            TrackBarcode = new string[size];
            TrackStatus = new string[size];

            ri.ShowBalloonTip(300, "Идёт сканирование...", "Приложение запущенно успешно", System.Windows.Forms.ToolTipIcon.Info);
            // This first pass only records a baseline; no alerts are raised here.
            for (int i = 0; i < size; ++i)
            {
                TrackData trackdata = ConnectTracking.ConnectToPochta(barcode, i);
                string Barcode = ParsingTracking.GetData(trackdata, ParsingTracking.DataType.barcode);
                string RegPlace = ParsingTracking.GetData(trackdata, ParsingTracking.DataType.RegPlace);
                string Status = ParsingTracking.GetData(trackdata, ParsingTracking.DataType.Status);
                string RegDate = ParsingTracking.GetData(trackdata, ParsingTracking.DataType.RegDate);

                ri.PrintMess("////////////////////////////////////////////////");
                ri.PrintMess(Barcode);
                ri.PrintMess(RegDate);
                ri.PrintMess(Status);
                ri.PrintMess(RegPlace);
                ri.PrintMess("////////////////////////////////////////////////");
                ri.PrintMess("");

                TrackBarcode[i] = Barcode;
                TrackStatus[i] = Status;
            }

            while (true)
            {
                // 1,800,000 ms is 30 minutes between scans; the loop never exits.
                Thread.Sleep(1800000);

                for (int i = 0; i < size; ++i)
                {
                    TrackData trackdata = ConnectTracking.ConnectToPochta(barcode, i);
                    string Barcode = ParsingTracking.GetData(trackdata, ParsingTracking.DataType.barcode);
                    string RegPlace = ParsingTracking.GetData(trackdata, ParsingTracking.DataType.RegPlace);
                    string Status = ParsingTracking.GetData(trackdata, ParsingTracking.DataType.Status);
                    string RegDate = ParsingTracking.GetData(trackdata, ParsingTracking.DataType.RegDate);

                    ri.PrintMess("////////////////////////////////////////////////");
                    ri.PrintMess(Barcode);
                    ri.PrintMess(RegDate);
                    ri.PrintMess(Status);
                    ri.PrintMess(RegPlace);
                    ri.PrintMess("////////////////////////////////////////////////");
                    ri.PrintMess("");

                    // The stored entry is found by matching barcode text rather than by index i.
                    for (int j = 0; j < TrackBarcode.Length; ++j)
                    {
                        if (TrackBarcode[j] == Barcode)
                        {
                            // TrackStatus holds the previous Status text, so any change in
                            // status wording triggers the alert. The message shows the new
                            // RegPlace.
                            if (TrackStatus[j] != Status)
                            {
                                ri.PrintMess("Отправление с номером " + Barcode + " перестилось в " + RegPlace);
                                ri.ShowBalloonTip(1000, "Уведомление", "Отправление с номером " + Barcode + " перестилось в " + RegPlace, System.Windows.Forms.ToolTipIcon.Info);
                            }
                        }
                    }

                    // The baseline is overwritten only after the comparison. Doing it earlier
                    // would make every status equal to itself, and no alert would fire.
                    TrackBarcode[i] = Barcode;
                    TrackStatus[i] = Status;
                }
            }
        }
    }
}
