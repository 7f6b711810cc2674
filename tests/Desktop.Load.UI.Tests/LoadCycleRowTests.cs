using Desktop.Load.UI.Frontend.LoadCycle.ViewModels;
using Shared.Common.DomainModel.Commons.Load;
using Xunit;

namespace Desktop.Load.UI.Tests;

/// <summary>
/// The load screens' view models that need no WPF type at run time. The load characteristic editor
/// (LoadCharacteristicEditorViewModel) implements the table interfaces with WPF key events, so it can't load here.
/// </summary>
public class LoadCycleRowTests
{
    [Fact]
    public void Load_cycle_row_shows_a_segment_in_display_units_and_allows_the_brake_only_at_standstill()
    {
        var moving = new SectionViewModel(new LoadSegment
        {
            Duration = 0.5, StartSpeed = 0, EndSpeed = 25, StartEffect = 10, EndEffect = 12,
            StartEffectStatic = double.NaN, EndEffectStatic = 12, StartAcceleration = 50, EndAcceleration = 50,
            MaxInertia = double.NaN, Brake = true, AccelRun = 1
        }, 1);

        // Speeds are stored per second and shown per minute; a NaN shows as an empty cell.
        Assert.Equal(1500, moving.EndSpeed);
        Assert.Equal(0, moving.StartSpeed);
        Assert.Null(moving.StartTorqueStatic);
        Assert.Null(moving.MaxInertia);
        // A segment that moves can't hold the brake, even when the stored segment had it set.
        Assert.False(moving.HolderBreakEnabled);
        Assert.False(moving.HolderBreak);

        var standstill = new SectionViewModel(new LoadSegment
        {
            Duration = 1, StartSpeed = 0, EndSpeed = 0, StartEffect = 0, EndEffect = 0,
            StartEffectStatic = 0, EndEffectStatic = 0, StartAcceleration = 0, EndAcceleration = 0,
            MaxInertia = 0, Brake = true, AccelRun = 0
        }, 2);

        Assert.True(standstill.HolderBreakEnabled);
        Assert.True(standstill.HolderBreak);
    }
}
