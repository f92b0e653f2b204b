using System.Windows.Forms;

namespace was.bramerex
{
    /// <summary>
    /// Asks for the password and e-mail address that activate the code shown.
    /// </summary>
    public partial class ActivationForm : Form
    {
        public ActivationForm()
        {
            InitializeComponent();
        }
    }
}
