/*
 * Shows one shared progress window while the device copies files, polling the copy every 100 ms.
 * ShowCopyProgress builds the window and timer on first use and starts polling; each tick hides
 * the window once no copy runs, otherwise refreshes counts and file path and restarts. Cancelling
 * in the window asks the device to stop copying.
 */
using System;
using System.Windows.Forms;
using System.Timers;

namespace was.bramerex
{
    public class ProgressProxy
    {
        private static System.Timers.Timer _copyCheckTimer;
        public static CustomProgressBox _progress;
        public static void  ShowCopyProgress()
        {
            // The window is created once and reused on later calls, so the cancel handler is
            // attached only once.
            if (null == _progress)
            {
                _progress = new CustomProgressBox();  //start the progress meter
                _progress.OnUserCopyCancelEvent += new EventHandler(_progress_OnUserCopyCancelEvent);
                _progress.StartPosition = FormStartPosition.CenterScreen;
            }
            _progress.Show();
            if (null == _copyCheckTimer)
            {
                _copyCheckTimer = new System.Timers.Timer();
                // Ticks run on the window's own thread, the only one that may hide or update it.
                _copyCheckTimer.SynchronizingObject = _progress;

                _copyCheckTimer.Elapsed += new ElapsedEventHandler(_copyCheckTimer_Elapsed);
                _copyCheckTimer.Interval = 100;
            }
            _copyCheckTimer.Start();
        }
        private static void _progress_OnUserCopyCancelEvent(object sender, EventArgs e)
        {
            HelperCommunications.DeviceObject.StopCopy();
        }
        private static void _copyCheckTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Stopping first keeps ticks from overlapping while the device is read; only the else
            // branch restarts, so polling ends once the copy finishes.
            _copyCheckTimer.Stop();
            if (!HelperCommunications.DeviceObject.IsCopyInProgress)
            {
                if (null != _progress)
                    _progress.Hide();
            }
            else
            {
                if (null != _progress)
                {
                    _progress.UpdateProgress(HelperCommunications.DeviceObject.CurrentCopyFileNumber, HelperCommunications.DeviceObject.MaximumCopyFileNumber);
                    _progress.CurrentFile = HelperCommunications.DeviceObject.CurrentCopyFilePath;
                }
                _copyCheckTimer.Start();
            }
        }
    }
}
