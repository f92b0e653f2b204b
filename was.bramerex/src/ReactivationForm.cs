using System.Windows.Forms;

namespace was.bramerex
{
    /// <summary>
    /// Asks for the current and a new password to reactivate the code shown.
    /// </summary>
    public partial class ReactivationForm : Form
    {
        public ReactivationForm()
        {
            InitializeComponent();
        }
    }
}
