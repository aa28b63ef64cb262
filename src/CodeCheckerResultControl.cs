using System.Windows.Forms;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
	public partial class CodeCheckerResultControl : UserControl
    {
	}
}
