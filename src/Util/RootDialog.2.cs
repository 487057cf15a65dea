/*
 * The dialog closing handler only writes a console note and never cancels the close.
 */
using System;
using MaterialDesignThemes.Wpf;

namespace VideoPlay.Util
{
    public class RootDialog
    {
        public static void ClosingEventHandler(object sender, DialogClosingEventArgs eventArgs)
        {
            Console.WriteLine("You can intercept the closing event, and cancel here.");
        }
    }
}
