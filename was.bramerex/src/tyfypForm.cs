using System.Windows.Forms;

namespace was.bramerex
{
    /// <summary>
    /// Thanks the user for the purchase once activation succeeded.
    /// </summary>
    public partial class tyfypForm : Form
    {
        public tyfypForm()
        {
            InitializeComponent();
        }
    }
}
