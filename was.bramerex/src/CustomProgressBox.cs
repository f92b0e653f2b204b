using System;
using System.Windows.Forms;

namespace was.bramerex
{
    /// <summary>
    /// Shows the progress of a copy to or from the device; Cancel asks for the copy to stop.
    /// </summary>
    public partial class CustomProgressBox : Form
    {
        public event EventHandler OnUserCopyCancelEvent;

        public CustomProgressBox()
        {
            InitializeComponent();
        }

        public string CurrentFile
        {
            get { return labelCurrentFile.Text; }
            set { labelCurrentFile.Text = value; }
        }

        public void UpdateProgress(int current, int maximum)
        {
            progressBarCopy.Maximum = maximum;
            progressBarCopy.Value = Math.Min(current, maximum);
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            if (OnUserCopyCancelEvent != null)
                OnUserCopyCancelEvent(this, EventArgs.Empty);
        }
    }
}
