using System.Windows.Controls;

namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// The chart control that shows <see cref="Series"/> over an X and Y axis (printed motor, load and ramp-up curves).
/// </summary>
public class Chart : Control
{
}
