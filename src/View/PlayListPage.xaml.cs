using System.Windows;
using System.Windows.Controls;

namespace VideoPlay.View
{
    /// <summary>
    /// Interaction logic for PlaylistPage.xaml
    /// </summary>
    public partial class PlayListPage : Page
    {
        public PlayListPage()
        {
            // This page has no code-behind logic beyond loading its XAML.
            InitializeComponent();         
        }
    }
}
