/*
 * A radio button that shows a TextBlock as its content, bound to its own ContentText and
 * ContentTextFontSize, so setting either property changes the label.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace FactoryControl
{
    /// <summary>
    /// A RadioButton whose label is ContentText, shown at ContentTextFontSize.
    /// </summary>
    public class CustomRadioButton : RadioButton
    {
        public static readonly DependencyProperty ContentTextProperty =
            DependencyProperty.Register(nameof(ContentText), typeof(string), typeof(CustomRadioButton), new PropertyMetadata(string.Empty));

        /// <summary>
        /// Label font size when none is set: 16 device-independent units.
        /// </summary>
        public static readonly DependencyProperty ContentTextFontSizeProperty =
            DependencyProperty.Register(nameof(ContentTextFontSize), typeof(double), typeof(CustomRadioButton), new PropertyMetadata(16.0));

        public CustomRadioButton()
        {
            TextBlock label = new TextBlock();
            // Source is this control itself, not the DataContext, so the label follows the
            // control's own properties whatever its DataContext is.
            label.SetBinding(TextBlock.TextProperty, new Binding(nameof(ContentText)) { Source = this });
            label.SetBinding(TextBlock.FontSizeProperty, new Binding(nameof(ContentTextFontSize)) { Source = this });
            // Setting Content later replaces this label, and the two properties then show nothing.
            Content = label;
        }

        public string ContentText
        {
            get => (string)GetValue(ContentTextProperty);
            set => SetValue(ContentTextProperty, value);
        }

        public double ContentTextFontSize
        {
            get => (double)GetValue(ContentTextFontSizeProperty);
            set => SetValue(ContentTextFontSizeProperty, value);
        }
    }
}
