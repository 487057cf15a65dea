/*
 * Closing handler for Material Design dialogs that only logs to the console and never cancels the
 * close.
 */
using MaterialDesignThemes.Wpf;
using System;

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
