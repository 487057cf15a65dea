/*
 * Holds the app-wide media element in a static field. Each assignment copies it into the view
 * model locator, makes a fresh GUID string as MediaElementUpdateToken and sends that string
 * through the default messenger.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using Unosquare.FFME;

namespace VideoPlay.Util
{
    public class MediaElementHelper
    {
        private static MediaElement mediaElement;

        public static MediaElement MediaElement
        {
            get
            {
                return mediaElement;
            }
            set
            {
                mediaElement = value;
                App.Locator.MediaElement = value;
                MediaElementUpdateToken = Guid.NewGuid().ToString();
                Messenger.Default.Send(MediaElementUpdateToken);
            }
        }

        public static string MediaElementUpdateToken { get; set; }
    }
}
