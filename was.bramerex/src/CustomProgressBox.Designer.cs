namespace was.bramerex
{
    partial class CustomProgressBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.labelCopying = new System.Windows.Forms.Label();
            this.labelCurrentFile = new System.Windows.Forms.Label();
            this.progressBarCopy = new System.Windows.Forms.ProgressBar();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelCopying.Location = new System.Drawing.Point(12, 9);
            this.labelCopying.Name = "labelCopying";
            this.labelCopying.Size = new System.Drawing.Size(360, 18);
            this.labelCopying.Text = "Copying...";
            this.labelCurrentFile.AutoEllipsis = true;
            this.labelCurrentFile.Location = new System.Drawing.Point(12, 30);
            this.labelCurrentFile.Name = "labelCurrentFile";
            this.labelCurrentFile.Size = new System.Drawing.Size(360, 18);
            this.progressBarCopy.Location = new System.Drawing.Point(12, 54);
            this.progressBarCopy.Name = "progressBarCopy";
            this.progressBarCopy.Size = new System.Drawing.Size(360, 20);
            this.buttonCancel.Location = new System.Drawing.Point(297, 84);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.ClientSize = new System.Drawing.Size(384, 116);
            this.Controls.Add(this.labelCopying);
            this.Controls.Add(this.labelCurrentFile);
            this.Controls.Add(this.progressBarCopy);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CustomProgressBox";
            this.ShowInTaskbar = false;
            this.Text = "BrameRex";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Label labelCopying;
        private System.Windows.Forms.Label labelCurrentFile;
        private System.Windows.Forms.ProgressBar progressBarCopy;
        private System.Windows.Forms.Button buttonCancel;
    }
}
