/*
 * Runs a bound command each time a FrameworkElement changes size. SizeChangedBehavior subscribes
 * to the element's SizeChanged event in its constructor. On each event it passes the command an
 * array holding the first-seen parameter, the sender and the event arguments. SizeChanged exposes
 * Command and CommandParameter as attached properties tied to BehaviorProperty.
 */
using System.Windows;
using System.Windows.Input;

namespace Cyravex.Windows.Behaviors;

public class SizeChangedBehavior : CommandBehaviorBase<FrameworkElement>
{
    public SizeChangedBehavior(FrameworkElement element) : base(element)
    {
        element.SizeChanged += OnSizeChanged;
    }

    private object InitialCommandParameter { get; set; }

    private bool InitialCommandParameterCached { get; set; }

    private void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        FrameworkElement frameworkElement = sender as FrameworkElement;
        DependencyObject dependencyObject = e.OriginalSource as DependencyObject;

        // Events whose original source is not a DependencyObject are dropped without running the
        // command.
        if (frameworkElement == null || dependencyObject == null)
            return;

        // The parameter is cached once, so later events wrap it instead of the array built
        // by the previous event.
        if (!InitialCommandParameterCached)
        {
            InitialCommandParameter = CommandParameter;
            InitialCommandParameterCached = true;
        }

        // For a parameter "Main", the command receives { "Main", element, SizeChangedEventArgs },
        // and those event arguments carry the new and previous sizes.
        CommandParameter = new object[] { InitialCommandParameter, sender, e };
        ExecuteCommand();
    }
}

public class SizeChanged : AttachmentBehaviorBase<FrameworkElement, SizeChangedBehavior, SizeChanged>
{
    /// <summary>
    /// Shared key from which the command and parameter properties below are built.
    /// </summary>
    private static readonly DependencyProperty BehaviorProperty = Behavior();

    public static readonly DependencyProperty CommandProperty = Command(BehaviorProperty);

    public static ICommand GetCommand(FrameworkElement element)
    {
        return element.GetValue(CommandProperty) as ICommand;
    }

    public static readonly DependencyProperty CommandParameterProperty = Parameter(BehaviorProperty);

    public static object GetCommandParameter(FrameworkElement element)
    {
        return element.GetValue(CommandParameterProperty);
    }

    public static void SetCommand(FrameworkElement element, ICommand command)
    {
        element.SetValue(CommandProperty, command);
    }

    public static void SetCommandParameter(FrameworkElement element, object parameter)
    {
        element.SetValue(CommandParameterProperty, parameter);
    }
}
