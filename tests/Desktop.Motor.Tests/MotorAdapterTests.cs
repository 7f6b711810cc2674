using System;
using System.Linq;
using Cyravex.Plugin;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Services.Tests;
using Xunit;

namespace Desktop.Motor.Tests;

/// <summary>
/// 180's motor adapter writes its validation states into the session storage ("ValMotor_VS", "ValDriveSystem_VS";
/// Motor.SetValidateMotorValidationState). Its change-set observer, which 190 registers as IMotorChangeSetObserver,
/// carries such a storage change back to the shared services as a notification. (The Motor class itself needs
/// 120's WPF-typed globalization service and can't be created here.)
/// </summary>
public class MotorAdapterTests
{
    [Fact]
    public void ChangeSetObserver_NotifiesTheValidationStateChange_OfAMotor()
    {
        var observerType = typeof(Desktop.Motor.PlugIn.Types.Motor).Assembly.GetTypes()
            .Single(t => !t.IsAbstract && typeof(IMotorChangeSetObserver).IsAssignableFrom(t));
        var observer = (IMotorChangeSetObserver)Activator.CreateInstance(observerType, nonPublic: true);
        var motor = Fake<IReadOnlyDevice>.Of((name, _) => name == "get_Id" ? "m1" : null);
        var other = Fake<IReadOnlyDevice>.Of((name, _) => name == "get_Id" ? "m2" : null);

        var notifications = observer.CheckStorageChanges(new[]
        {
            PersistentStorageChange.SetValue(motor, "ValMotor_VS", (int)ValidationState.Failed),
            PersistentStorageChange.SetValue(other, "SomethingElse", 1),
        });

        var changed = Assert.Single(notifications);
        Assert.Equal("m1", changed.ObjectId);
        Assert.Equal(new[] { 30008 }, changed.GetNotificationIds());
    }
}
