using System.Windows.Controls;

namespace VideoPlay.Control
{
    /// <summary>
    /// ProgessControl.xaml 的交互逻辑
    /// </summary>
    public partial class ProgessControl : UserControl
    {
        /// <summary>
        /// Only loads the XAML.
        /// </summary>
        public ProgessControl()
        {
            InitializeComponent();
        }
    }
}
