using System.Windows.Controls;

namespace VideoPlay.View
{
    /// <summary>
    /// Interaction logic for ScreenShotPage.xaml
    /// </summary>
    public partial class ScreenShotPage : Page
    {
        public ScreenShotPage()
        {
            // This page has no code-behind logic beyond loading its XAML.
            InitializeComponent();
        }
    }
}
