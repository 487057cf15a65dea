/*
 * Backs a taskbar balloon that shows an image and a file path. One command opens Explorer with
 * that file selected and the other closes the balloon through App.Taskbar. Property setters go
 * through ViewModelBase.Set so bindings refresh.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;

namespace VideoPlay.ViewModel
{
    public class FancybolloonViewModel : ViewModelBase
    {
        private string fileFullName;

        private ImageSource imageSource;

        public FancybolloonViewModel()
        {
            OpenImageCommand = new RelayCommand(OpenImageCommandExcuted, false);

            CloseBalloonCommand = new RelayCommand(CloseBalloonCommandExcuted, false);
        }

        private void CloseBalloonCommandExcuted()
        {
            App.Taskbar.CloseBalloon();
        }

        private void OpenImageCommandExcuted()
        {
            // Quotes are removed from the path and one pair is wrapped around it, so a path with
            // spaces stays one Explorer argument; a null path gives an empty selection.
            ProcessStartInfo info = new ProcessStartInfo
            {
                FileName = "explorer",
                Arguments = "/select,\"" + (FileFullName ?? string.Empty).Replace("\"", string.Empty) + "\""
            };
            using (Process p = new Process
            {
                StartInfo = info,
            })
            {
                // Disposing the Process object only releases the handle to the started Explorer
                // process; Explorer keeps running.
                p.Start();
            }
        }

        public string FileFullName
        {
            get
            {
                return fileFullName;
            }
            set
            {
                Set(ref fileFullName, value);
            }
        }

        public ImageSource ImageSource
        {
            get
            {
                return imageSource;
            }
            set
            {
                Set(ref imageSource, value);
            }
        }

        public RelayCommand OpenImageCommand
        {
            get;

            private set;
        }

        public RelayCommand CloseBalloonCommand
        {
            get;

            private set;
        }
    }
}
