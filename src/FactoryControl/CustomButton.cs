/*
 * Two button subclasses that add nothing to Button and ToggleButton.
 */
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace FactoryControl
{
    public class CustomButton : Button
    {
    }

    public class CustomToggleButton : ToggleButton
    {
    }
}
