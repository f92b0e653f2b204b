/*
 * Decides whether the application may run by combining a trial flag from a helper library with DNA
 * licence validation. IsOKToRun is the entry point: it passes at once while a trial is running.
 * Otherwise it calls IsActivationValid and caches a true result in a static field that the
 * ActConfirmed setter can also write. IsActivationValid runs an MD5 check, points DNA at a file
 * under the common application data folder and validates. On a positive result it walks the user
 * through code entry, activation or reactivation dialogs and reports the outcome. IsActivated
 * repeats the check silently, without dialogs.
 */
using System;
using System.Windows.Forms;

namespace was.bramerex
{
    class ProtectionChecks
    {
        /// <summary>
        /// Cached result shared by IsOKToRun and the ActConfirmed setter; once true, later
        /// IsOKToRun calls skip validation and its dialogs.
        /// </summary>
        private static bool _actConfirmed;

        public static bool ActConfirmed
        {
            set { _actConfirmed = value; }
        }

        public static bool IsOKToRun()
        {
            // A running trial returns true without touching the cached flag, so IsOKToRun shows no
            // activation dialogs during a trial.
            if (was.windowsservicebramerexhelper.ProtectCheck.IsTrialRunning) {
                return true;
            }
            else {
                if (!_actConfirmed)
                {
                    _actConfirmed = ProtectionChecks.IsActivationValid();
                }
            }
            return _actConfirmed;
        }
        /// <summary>
        /// Silent variant: returns false when the MD5 check fails, when DNA_Validate returns any
        /// positive value, or when any exception is thrown; zero or a negative value counts as
        /// activated.
        /// </summary>
        public static bool IsActivated()
        {
            try
            {
                if (!DNAProtection.CheckMD5())
                    return false;
                softworkz.DNA.DNA_SetCDMPathName(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\wastc.cdm");
                softworkz.DNA.DNA_SetLanguage(0);
                int iRtn = softworkz.DNA.DNA_Validate("YOUR-DNA-PRODUCT-KEY");
                if (iRtn > 0)
                    return false;
                return true;
            }
            catch (Exception )
            {
                return false;
            }
        }
        public static bool IsActivationValid()
        {
            if (!DNAProtection.CheckMD5())
                return false;
            softworkz.DNA.DNA_SetCDMPathName(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\wastc.cdm");
            softworkz.DNA.DNA_SetLanguage(0);
            int iRtn = softworkz.DNA.DNA_Validate("YOUR-DNA-PRODUCT-KEY");
            // Only a positive validation result leads to the dialogs; zero or negative skips this
            // block and reaches the final return true.
            if (iRtn > 0) {
                TrialExpiredForm teForm = new TrialExpiredForm();
                teForm.StartPosition = FormStartPosition.CenterScreen;
                string sCode;
                try {
                    if (teForm.ShowDialog() == DialogResult.OK)
                        sCode = teForm.textBoxActivationCode.Text;
                    else return false;
                }
                finally {
                    // Disposed in finally so the form is released whether the user confirmed or
                    // cancelled.
                    teForm.Dispose();
                }
               
                // DNA_Query's result chooses the branch: 9 opens the reactivation dialog, and any
                // other value opens the first-time activation dialog; the branch's DNA call then
                // replaces iRtn for the switch below.
                iRtn = softworkz.DNA.DNA_Query("YOUR-DNA-PRODUCT-KEY", sCode);
                if (iRtn == 9) {
                    ReactivationForm reacForm = new ReactivationForm();
                    reacForm.lblCode.Text = sCode;
                    reacForm.StartPosition = FormStartPosition.CenterScreen;
                    reacForm.ShowDialog();
                    string sOldPassword, sNewPassword;
                    try {
                        // Cancelling returns false, and the finally block still disposes the form.
                        if (reacForm.DialogResult == DialogResult.OK) {
                            sOldPassword = reacForm.tbCurrentPass.Text;
                            sNewPassword = reacForm.tbNewPass.Text;
                        }
                        else return false;
                    } finally {
                        reacForm.Dispose();
                    }
                    //Reactivate Code
                    iRtn = softworkz.DNA.DNA_Reactivate("YOUR-DNA-PRODUCT-KEY", sCode, sOldPassword, sNewPassword);

                }
                else {
                    ActivationForm aForm = new ActivationForm();
                    aForm.StartPosition = FormStartPosition.CenterScreen;
                    aForm.lblCode.Text = sCode;
                    aForm.ShowDialog();
                    string sPassword, sEmail;
                    try {
                        if (aForm.DialogResult == DialogResult.OK) {
                            sPassword = aForm.tbPass.Text;
                            sEmail = aForm.tbEmail.Text;
                        }
                        else return false;
                    } finally {
                        aForm.Dispose();
                    }
                //Activate Code
                    iRtn = softworkz.DNA.DNA_Activate("YOUR-DNA-PRODUCT-KEY", sCode, sPassword, sEmail);
                } 
                // Each listed code shows its own message, and any unlisted code gets the generic
                // failure message.
                switch (iRtn)
                {
                    case 0:
                        tyfypForm frmThank = new tyfypForm();
                        frmThank.StartPosition = FormStartPosition.CenterScreen;
                        frmThank.ShowDialog();
                        break;
                    case 7 :
                        MessageBox.Show("Invalid Password supplied.", "Activation Attempt Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    case 10 :
                        MessageBox.Show("Your activation code has been banned.", "Activation Attempt Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    case 6 :
                        MessageBox.Show("Your activation code is invalid.", "Activation Attempt Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    case 2:
                        MessageBox.Show("Internet connection lost - cannot activiate.", "Activation Attempt Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    case -1:
                        MessageBox.Show("Cannot Active - reactivation warning received.", "Activation Attempt Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;
                    default:
                        MessageBox.Show("Sorry - your activation attempt failed. \nPlease check your details and try again", "Activation Attempt Failed", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        break;

                }
                // Success is any result at or below zero, so 0 (after the thank-you form) and -1
                // (after its warning message) both return true, while 7, 10, 6, 2 or any other
                // positive code return false.
                if (iRtn <= 0)
                    return true;
                return false;
            }
            
            // Reached when DNA_Validate returned zero or less, so no dialogs were shown.
            return true ;
        }

    }
}
