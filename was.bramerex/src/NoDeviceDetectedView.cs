using LogicNP.EZNamespaceExtensions;

namespace was.bramerex
{
    /// <summary>
    /// Shown in place of the folder's items while no device is connected.
    /// </summary>
    public partial class NoDeviceDetectedView : NSEShellView
    {
        public NoDeviceDetectedView()
        {
            InitializeComponent();
        }
    }
}
