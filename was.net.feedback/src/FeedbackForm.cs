using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace was.net.feedback
{
    /// <summary>
    /// Error-report dialog: shows the report of an unhandled error and lets the user mail it to
    /// the vendor.
    /// </summary>
    public partial class FeedbackForm : Form
    {
        private const string FeedbackAddress = "feedback@vendor.example";

        private string productName = "";

        public FeedbackForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The product the report is about, shown in the caption and used as the mail's subject.
        /// </summary>
        public new string ProductName
        {
            get { return productName; }
            set
            {
                productName = value;
                Text = value + " - Error Report";
            }
        }

        public string Report
        {
            get { return textBoxReport.Text; }
            set { textBoxReport.Text = value; }
        }

        private void buttonSend_Click(object sender, EventArgs e)
        {
            // Hands the report to the mail program; without one nothing is sent.
            try
            {
                Process.Start("mailto:" + FeedbackAddress + "?subject=" + Uri.EscapeDataString(productName)
                    + "&body=" + Uri.EscapeDataString(Report));
            }
            catch (Exception) { }
        }
    }
}
