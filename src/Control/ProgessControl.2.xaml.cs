/*
 * Builds the control from its XAML markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;

namespace VideoPlay.Control
{
    /// <summary>
    /// ProgessControl.xaml 的交互逻辑
    /// </summary>
    public partial class ProgessControl 
    {
        public ProgessControl()
        {
            InitializeComponent();
        }
    }
}
