using System;
using System.ComponentModel;
using System.Net;
using System.Reflection;
using System.Windows.Forms;

namespace was.bramerex
{
    /// <summary>
    /// Reads the latest version number (one line, like 1.2) from the update address and says
    /// whether it is newer than this one. The environment variable BRAMEREX_UPDATE_URL overrides
    /// the vendor's address.
    /// </summary>
    public partial class UpdateCheckForm : Form
    {
        private const string DefaultUpdateUrl = "http://www.vendor.example/bramerex/latestversion.txt";

        public UpdateCheckForm()
        {
            InitializeComponent();
        }

        private void UpdateCheckForm_Load(object sender, EventArgs e)
        {
            labelStatus.Text = "Checking for updates...";
            backgroundWorkerCheck.RunWorkerAsync(Environment.GetEnvironmentVariable("BRAMEREX_UPDATE_URL") ?? DefaultUpdateUrl);
        }

        private void backgroundWorkerCheck_DoWork(object sender, DoWorkEventArgs e)
        {
            // A line that Version cannot parse, including a lone number like 2, throws here and
            // reaches the completed handler as e.Error.
            using (WebClient client = new WebClient())
                e.Result = new Version(client.DownloadString((string)e.Argument).Trim());
        }

        private void backgroundWorkerCheck_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Error != null)
                labelStatus.Text = "The check for updates failed.";
            else if ((Version)e.Result > Assembly.GetExecutingAssembly().GetName().Version)
                labelStatus.Text = "A newer version of BrameRex (" + e.Result + ") is available.";
            else
                labelStatus.Text = "You have the latest version of BrameRex.";
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
