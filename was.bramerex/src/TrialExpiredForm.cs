using System.Windows.Forms;

namespace was.bramerex
{
    /// <summary>
    /// Asks for the activation code once the trial has ended.
    /// </summary>
    public partial class TrialExpiredForm : Form
    {
        public TrialExpiredForm()
        {
            InitializeComponent();
        }
    }
}
