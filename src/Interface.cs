/*
 * Reads tracking numbers from a text file, writes messages to the console, and keeps a tray icon
 * alive on its own thread. NewNotifyIcon must run before ShowBalloonTip or NotifyIcon_ShowClose,
 * because it assigns the shared notifyIcon and iconContext fields those methods use. Balloon tips
 * are posted to the icon thread's context instead of touching the icon from the caller's thread.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace RussianPostTracking
{
    public class Interface
    {
        public enum DateType
        {
            barcode
        }

        private NotifyIcon notifyIcon;
        private SynchronizationContext iconContext;

        // The icon lives on its own STA thread with a message loop, since Main never pumps one.
        public void NewNotifyIcon(string text, Icon icon, EventHandler click)
        {
            // The caller blocks on this until both fields are assigned, so an immediate
            // ShowBalloonTip never sees a null context.
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                iconContext = new WindowsFormsSynchronizationContext();
                SynchronizationContext.SetSynchronizationContext(iconContext);
                notifyIcon = new NotifyIcon();
                notifyIcon.Text = text;
                notifyIcon.Icon = icon;
                notifyIcon.Click += click;
                notifyIcon.Visible = true;
                ready.Set();
                Application.Run();
            });
            // A background thread does not keep the process running once the main thread ends.
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.WaitOne();
        }

        public void ShowBalloonTip(int timeout, string title, string text, ToolTipIcon icon)
        {
            iconContext.Post(state => notifyIcon.ShowBalloonTip(timeout, title, text, icon), null);
        }

        public void NotifyIcon_ShowClose(object sender, EventArgs e)
        {
            if (MessageBox.Show("Закрыть нотификатор?", "Нотификатор", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Hiding the icon first keeps it from lingering in the tray after Environment.Exit
                // ends the process.
                notifyIcon.Visible = false;
                Environment.Exit(0);
            }
        }

        public void PrintMess(string mess)
        {
            Console.WriteLine(mess);
        }

        public Barcode ReadFilesBarcode(string path, char separator)
        {
            Barcode barcode = new Barcode();
            // A trailing separator leaves an empty last item: "A=\nB =\n" split at '=' gives "A",
            // "B", "".
            barcode.Items = Array.ConvertAll(File.ReadAllText(path).Split(separator), item => item.Trim());
            return barcode;
        }

        /// <summary>
        /// The type argument is ignored, and the same array is returned rather than a copy.
        /// </summary>
        public string[] Gets(Barcode barcode, DateType type)
        {
            return barcode.Items;
        }
    }
}
