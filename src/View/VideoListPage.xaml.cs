/*
 * Video search page whose constructors focus the search box; the second also pre-fills it with the
 * given text.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Threading;
using VideoPlay.Util;
using VideoPlay.ViewModel;

namespace VideoPlay.View
{
    /// <summary>
    /// VideoListPage.xaml 的交互逻辑
    /// </summary>
    public partial class VideoListPage : Page
    {
        public VideoListPage()
        {
            InitializeComponent();
            txtSearchVideo.Focus();
        }

        public VideoListPage(string txtSearch)
        {
            InitializeComponent();
            txtSearchVideo.Focus();
            txtSearchVideo.Text = txtSearch;
            // Placing the caret after the last character, e.g. index 5 for "hello", lets typing
            // continue the passed search.
            txtSearchVideo.SelectionStart = txtSearch.Length;
        }
    }
}
