/*
 * Backs a notification balloon that shows an image together with the file it came from.
 * FileFullName and ImageSource raise change notifications through Set. One command reveals that
 * file in Explorer, and the other closes the balloon through the application's shared taskbar
 * object.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System.Diagnostics;
using VideoPlay.Util;

namespace VideoPlay.ViewModel
{
    public class FancybolloonViewModel:ViewModelBase
    {
        private string fileFullName;
        private System.Windows.Media.ImageSource imageSource;

        public FancybolloonViewModel()
        {
            OpenImageCommand = new RelayCommand(OpenImageCommandExcuted);
            CloseBalloonCommand = new RelayCommand(CloseBalloonCommandExcuted);
        }

        private void CloseBalloonCommandExcuted()
        {
            App.Taskbar.CloseBalloon();

        }

        private void OpenImageCommandExcuted()
        {
            // Disposing the Process object only releases this handle to the started process, so
            // Explorer keeps running after the using block ends.
            using (Process process = new Process())
            {
                process.StartInfo.FileName = "explorer";
                // The explorer /select switch opens the folder holding FileFullName with that file
                // highlighted. The path is quoted, so a comma in it does not split it.
                process.StartInfo.Arguments = "/select,\"" + FileFullName + "\"";
                process.Start();
            }
        }

        public string FileFullName { get => fileFullName; set => Set(ref fileFullName, value); }
        public System.Windows.Media.ImageSource ImageSource { get => imageSource; set => Set(ref imageSource, value); }
        public RelayCommand OpenImageCommand { get; private set; }
        public RelayCommand CloseBalloonCommand { get; private set; }
    }
}
