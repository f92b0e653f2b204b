namespace was.bramerex
{
    partial class ActivationForm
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
            this.labelPass = new System.Windows.Forms.Label();
            this.tbPass = new System.Windows.Forms.TextBox();
            this.labelEmail = new System.Windows.Forms.Label();
            this.tbEmail = new System.Windows.Forms.TextBox();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelCodeCaption.Location = new System.Drawing.Point(12, 12);
            this.labelCodeCaption.Name = "labelCodeCaption";
            this.labelCodeCaption.Size = new System.Drawing.Size(100, 18);
            this.labelCodeCaption.Text = "Activation code:";
            this.lblCode.Location = new System.Drawing.Point(118, 12);
            this.lblCode.Name = "lblCode";
            this.lblCode.Size = new System.Drawing.Size(224, 18);
            this.labelPass.Location = new System.Drawing.Point(12, 40);
            this.labelPass.Name = "labelPass";
            this.labelPass.Size = new System.Drawing.Size(100, 18);
            this.labelPass.Text = "Password:";
            this.tbPass.Location = new System.Drawing.Point(118, 37);
            this.tbPass.Name = "tbPass";
            this.tbPass.Size = new System.Drawing.Size(224, 20);
            this.tbPass.UseSystemPasswordChar = true;
            this.labelEmail.Location = new System.Drawing.Point(12, 68);
            this.labelEmail.Name = "labelEmail";
            this.labelEmail.Size = new System.Drawing.Size(100, 18);
            this.labelEmail.Text = "E-mail:";
            this.tbEmail.Location = new System.Drawing.Point(118, 65);
            this.tbEmail.Name = "tbEmail";
            this.tbEmail.Size = new System.Drawing.Size(224, 20);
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
            this.Controls.Add(this.labelPass);
            this.Controls.Add(this.tbPass);
            this.Controls.Add(this.labelEmail);
            this.Controls.Add(this.tbEmail);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ActivationForm";
            this.Text = "Activate BrameRex";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelCodeCaption;
        public System.Windows.Forms.Label lblCode;
        private System.Windows.Forms.Label labelPass;
        public System.Windows.Forms.TextBox tbPass;
        private System.Windows.Forms.Label labelEmail;
        public System.Windows.Forms.TextBox tbEmail;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
    }
}
