/*
 * A page that focuses its search box and accepts folders dropped onto its grid, adding each to the
 * shared OpenFileFolder list and saving it through CustomXmlHelper.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using FactoryModel.DbModel;
using FactoryService.Util;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
namespace VideoPlay.View
{
    /// <summary>
    /// OpenFilePage.xaml 的交互逻辑
    /// </summary>
    public partial class OpenFilePage : Page
    {
        public OpenFilePage()
        {
            InitializeComponent();
            // Focus is set after InitializeComponent, because txtSearchVideo is assigned only
            // there.
            this.txtSearchVideo.Focus();
        }

        private void Grid_DragEnter(object sender, DragEventArgs e)
        {
        }

        private void Grid_Drop(object sender, DragEventArgs e)
        {
            // Errors during the drop are swallowed by the empty catch, leaving whatever was added
            // so far.
            try
            {
                Array droppedPaths = (Array)e.Data.GetData(DataFormats.FileDrop);
                for (int i = 0; i < droppedPaths.Length; i++)
                {
                    string temppath = droppedPaths.GetValue(i).ToString();
                     FileInfo temp = new FileInfo(temppath);
                    // A path counts as a folder by its Directory attribute; the first plain file
                    // sets the effect to None and stops the loop, so folders before it stay added
                    // and later entries are skipped.
                    if ((temp.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        DirectoryInfo di = new DirectoryInfo(temppath);
                        FolderModel folder = new FolderModel
                        {
                            FolderName = di.Name,
                            CanDelete = true,
                            FolderFullName = temppath
                        };
                        App.Locator.OpenFileFolder.FolderList.Add(folder);
                        CustomXmlHelper.AddFolderModel(folder);
                        e.Effects = DragDropEffects.Link;
                    }
                    else
                    {
                        e.Effects = DragDropEffects.None;
                        break;
                    }


                }
            }
            catch
            {

            }
        }
    }
}
