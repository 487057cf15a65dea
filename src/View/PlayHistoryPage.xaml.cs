using System.Windows.Controls;

namespace VideoPlay.View
{
    /// <summary>
    /// Interaction logic for PlayHistoryPage.xaml
    /// </summary>
    public partial class PlayHistoryPage : Page
    {
        public PlayHistoryPage()
        {
            // This page has no code-behind logic beyond loading its XAML.
            InitializeComponent();
        }
    }
}
