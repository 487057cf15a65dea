/*
 * User control that shows a message, which the second constructor can set directly.
 */
using System.Windows.Controls;

namespace VideoPlay.Control
{
    /// <summary>
    /// FancyBalloon.xaml 的交互逻辑
    /// </summary>
    public partial class FancyBalloon : UserControl
    {
        public FancyBalloon()
        {
            InitializeComponent();
        }

        public FancyBalloon(string text)
        {
            InitializeComponent();
            // txt exists only after InitializeComponent has run on the line above.
            this.txt.Text = text;
        }

       
    }
}
