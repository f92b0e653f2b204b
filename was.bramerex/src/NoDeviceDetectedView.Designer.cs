namespace was.bramerex
{
    partial class NoDeviceDetectedView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.labelNoDevice = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.labelNoDevice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNoDevice.Name = "labelNoDevice";
            this.labelNoDevice.Text = "No iPhone or iPod Touch is connected. Connect your device to browse its contents.";
            this.labelNoDevice.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.labelNoDevice);
            this.Name = "NoDeviceDetectedView";
            this.Size = new System.Drawing.Size(400, 300);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label labelNoDevice;
    }
}
