using System.Reflection;
using System.Windows.Forms;

namespace was.bramerex
{
    /// <summary>
    /// Names the product, its version and its vendor.
    /// </summary>
    public partial class About : Form
    {
        public About()
        {
            InitializeComponent();
            labelVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }
}
