// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog, which no registry here
// serves: the folder picker hands on to Windows Forms' FolderBrowserDialog.
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None,
        Ok,
        Cancel
    }

    public class CommonOpenFileDialog
    {
        /// <summary>
        /// Only the folder picker is stood in for, whatever this says.
        /// </summary>
        public bool IsFolderPicker { get; set; }

        /// <summary>
        /// The chosen folder's path.
        /// </summary>
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog()
        {
            using (var dialog = new FolderBrowserDialog())
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return CommonFileDialogResult.Cancel;
                }
                FileName = dialog.SelectedPath;
                return CommonFileDialogResult.Ok;
            }
        }
    }
}
