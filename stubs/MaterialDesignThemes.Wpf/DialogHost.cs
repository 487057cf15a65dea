// Stand-in for MaterialDesignThemes.Wpf.DialogHost, which no registry here serves. Show lays the
// content over the loaded host of that identifier; CloseDialogCommand, executed on an element
// inside the dialog, runs the closing handler and takes the dialog away.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace MaterialDesignThemes.Wpf
{
    public delegate void DialogClosingEventHandler(object sender, DialogClosingEventArgs eventArgs);

    /// <summary>
    /// Empty in this stub, so a closing handler can neither read the close parameter nor cancel the
    /// close, unlike MaterialDesign's DialogClosingEventArgs, which offers both.
    /// </summary>
    public class DialogClosingEventArgs : EventArgs
    {
    }

    public class DialogHost : ContentControl
    {
        private static readonly List<DialogHost> LoadedHosts = new List<DialogHost>();

        public static RoutedCommand CloseDialogCommand { get; } = new RoutedCommand(nameof(CloseDialogCommand), typeof(DialogHost));

        public DialogHost()
        {
            Loaded += (s, e) => LoadedHosts.Add(this);
            Unloaded += (s, e) => LoadedHosts.Remove(this);
        }

        public object Identifier { get; set; }

        /// <summary>
        /// Each call adds another overlay even when the host already shows a dialog, whereas
        /// MaterialDesign throws when the host is already open.
        /// </summary>
        public static Task<object> Show(object content, object dialogIdentifier, DialogClosingEventHandler closingEventHandler)
        {
            DialogHost host = LoadedHosts.First(h => Equals(h.Identifier, dialogIdentifier));
            var dialog = new DialogAdorner(host, content);
            var closed = new TaskCompletionSource<object>();
            dialog.CommandBindings.Add(new CommandBinding(CloseDialogCommand, (s, e) =>
            {
                closingEventHandler?.Invoke(host, new DialogClosingEventArgs());
                AdornerLayer.GetAdornerLayer(host).Remove(dialog);
                dialog.Release();
                closed.TrySetResult(e.Parameter);
            }));
            AdornerLayer.GetAdornerLayer(host).Add(dialog);
            return closed.Task;
        }

        /// <summary>
        /// Dims the host and shows the dialog's content at its centre.
        /// </summary>
        private class DialogAdorner : Adorner
        {
            private readonly Border overlay;

            public DialogAdorner(UIElement host, object content) : base(host)
            {
                overlay = new Border()
                {
                    Background = new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0)),
                    Child = new ContentPresenter() { Content = content, HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center }
                };
                AddVisualChild(overlay);
            }

            public void Release()
            {
                ((ContentPresenter)overlay.Child).Content = null;
                RemoveVisualChild(overlay);
            }

            protected override int VisualChildrenCount => 1;

            protected override Visual GetVisualChild(int index) => overlay;

            protected override Size MeasureOverride(Size constraint)
            {
                overlay.Measure(AdornedElement.RenderSize);
                return AdornedElement.RenderSize;
            }

            protected override Size ArrangeOverride(Size finalSize)
            {
                overlay.Arrange(new Rect(finalSize));
                return finalSize;
            }
        }
    }
}
