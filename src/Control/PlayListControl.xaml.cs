/*
 * Code-behind for the play-list view. On each "UpdateSelected" message it marks the view model's
 * current list entry as selected and ignores the message string. Items are only set to selected
 * here and none is cleared.
 */
using FactoryModel.Model;
using GalaSoft.MvvmLight.Messaging;
using System.Windows;
using System.Windows.Controls;

namespace VideoPlay.Control
{
    /// <summary>
    /// PlayListControl.xaml 的交互逻辑
    /// </summary>
    public partial class PlayListControl : UserControl
    {
        public PlayListControl()
        {
            InitializeComponent();
            Messenger.Default.Register<string>(this, "UpdateSelected", UpdateSelected);
        }

        private void UpdateSelected(string s)
        {
            // Invoke runs the loop synchronously on the UI thread, so a sender on another thread
            // waits until the marking is done.
            Application.Current.Dispatcher.Invoke(()=> {
                foreach (var item in App.Locator.VideoPlay.VideoPlayListModels)
                {
                    if (item == App.Locator.VideoPlay.CurrentVideoPlayListModel)
                    {
                        item.IsSelect = true;
                    }
                }
            });
        }
    }
}
