namespace was.bramerex
{
    partial class ReactivationForm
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
            this.labelCodeCaption = new System.Windows.Forms.Label();
            this.lblCode = new System.Windows.Forms.Label();
            this.labelCurrentPass = new System.Windows.Forms.Label();
            this.tbCurrentPass = new System.Windows.Forms.TextBox();
            this.labelNewPass = new System.Windows.Forms.Label();
            this.tbNewPass = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelCodeCaption.Location = new System.Drawing.Point(12, 12);
            this.labelCodeCaption.Name = "labelCodeCaption";
            this.labelCodeCaption.Size = new System.Drawing.Size(112, 18);
            this.labelCodeCaption.Text = "Activation code:";
            this.lblCode.Location = new System.Drawing.Point(128, 12);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(214, 18);
            this.labelCurrentPass.Location = new System.Drawing.Point(12, 40);
            this.labelCurrentPass.Name = "labelCurrentPass";
            this.labelCurrentPass.Size = new System.Drawing.Size(112, 18);
            this.labelCurrentPass.Text = "Current password:";
            this.tbCurrentPass.Location = new System.Drawing.Point(128, 37);
            this.tbCurrentPass.Name = "tbCurrentPass";
            this.tbCurrentPass.Size = new System.Drawing.Size(214, 20);
            this.tbCurrentPass.UseSystemPasswordChar = true;
            this.labelNewPass.Location = new System.Drawing.Point(12, 68);
            this.labelNewPass.Name = "labelNewPass";
            this.labelNewPass.Size = new System.Drawing.Size(112, 18);
            this.labelNewPass.Text = "New password:";
            this.tbNewPass.Location = new System.Drawing.Point(128, 65);
            this.tbNewPass.Name = "tbNewPass";
            this.tbNewPass.Size = new System.Drawing.Size(214, 20);
            this.tbNewPass.UseSystemPasswordChar = true;
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(186, 98);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(75, 23);
            this.buttonOK.Text = "OK";
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(267, 98);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.Text = "Cancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(354, 133);
            this.Controls.Add(this.labelCodeCaption);
            this.Controls.Add(this.lblCode);
            this.Controls.Add(this.labelCurrentPass);
            this.Controls.Add(this.tbCurrentPass);
            this.Controls.Add(this.labelNewPass);
            this.Controls.Add(this.tbNewPass);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReactivationForm";
            this.Text = "Reactivate BrameRex";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelCodeCaption;
        public System.Windows.Forms.Label lblCode;
        private System.Windows.Forms.Label labelCurrentPass;
        public System.Windows.Forms.TextBox tbCurrentPass;
        private System.Windows.Forms.Label labelNewPass;
        public System.Windows.Forms.TextBox tbNewPass;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
