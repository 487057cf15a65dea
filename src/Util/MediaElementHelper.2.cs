/*
 * Holds one shared FFME MediaElement; assigning it also hands it to App.Locator and broadcasts a
 * new GUID string through the default messenger, so listeners can notice the swap.
 */
using System;
using Unosquare.FFME;

namespace VideoPlay.Util
{
    public class MediaElementHelper
    {
        private static MediaElement mediaElement;

        public static MediaElement MediaElement
        {
            get => mediaElement;

            set
            {
                mediaElement = value;
                App.Locator.MediaElement = value;
                MediaElementUpdateToken = Guid.NewGuid().ToString();
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(MediaElementUpdateToken);
            }
        }

        public static string MediaElementUpdateToken
        {
            get; set;
        }
    }
}
