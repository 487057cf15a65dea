using System.Windows;
using System.Windows.Controls;

namespace VideoPlay.Control
{
    /// <summary>
    /// ReturnController.xaml 的交互逻辑
    /// </summary>
    public partial class ReturnController : UserControl
    {
        /// <summary>
        /// Only loads the XAML.
        /// </summary>
        public ReturnController()
        {
            InitializeComponent();
        }
    }  
}
