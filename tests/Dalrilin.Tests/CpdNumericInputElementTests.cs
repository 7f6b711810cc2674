/*
 * Checks that the numeric input adapter passes zero on to its engine element when the field starts
 * empty. NoNotifications accepts subscribe and unsubscribe calls and does nothing with them.
 */
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.CpdAdapter;
using Siemens.Dalrilin.Sts.AppContainer.CpdInterface.NotificationService;
using Sts.Engine;
using Xunit;

namespace Dalrilin.Tests;

public class CpdNumericInputElementTests
{
    private sealed class NoNotifications : INotificationService
    {
        public void Subscribe(NotificationTopic notificationTopic, Action<string> action) { }

        public void Unsubscribe(NotificationTopic notificationTopic, Action<string> action) { }
    }

    [Fact]
    public void Zero_entered_in_an_empty_numeric_field_reaches_the_engine()
    {
        // The initial value is NaN, with a range of 0 to 10 and unit s.
        var engineElement = new NumericInputElement("SelectionTab.StoppingTime", double.NaN, 0, 10, "s");
        var element = new CpdNumericInputElement(engineElement, new NoNotifications());

        element.Value = 0;

        // The engine element holds its value as text, so 0 arrives as "0".
        Assert.Equal("0", engineElement.Value);
    }
}
