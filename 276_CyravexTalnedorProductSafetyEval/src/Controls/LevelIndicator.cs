/*
 * A WPF control with no logic of its own: it only holds an achieved and a required performance
 * level, an achieved and a required safety integrity level, a Pfhd value and a standard as
 * bindable dependency properties. Whatever the control displays, and any comparison between
 * achieved and required values, comes from the template in the style found through its default
 * style key.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls;

public class LevelIndicator : Control
{
    /// <summary>
    /// Points the default style lookup at a style keyed by this type, so the template comes from
    /// theme resources rather than the base Control style; without it the control has no template
    /// of its own.
    /// </summary>
    static LevelIndicator()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(LevelIndicator), new FrameworkPropertyMetadata(typeof(LevelIndicator)));
    }

    /// <summary>
    /// Unset levels default to None, so a new indicator reports no level rather than the lowest
    /// one.
    /// </summary>
    public static readonly DependencyProperty PerformanceLevelProperty = DependencyProperty.Register(nameof(PerformanceLevel), typeof(PerformanceLevel), typeof(LevelIndicator), new PropertyMetadata(PerformanceLevel.None));

    public PerformanceLevel PerformanceLevel
    {
        // Bindings and styles read and write through GetValue and SetValue directly and skip these
        // accessors, so logic added here would not run for bound values.
        get => (PerformanceLevel)GetValue(PerformanceLevelProperty);
        set => SetValue(PerformanceLevelProperty, value);
    }

    /// <summary>
    /// Defaults to 0.0, and no validation callback is registered, so negative or non-finite values
    /// are stored as given.
    /// </summary>
    public static readonly DependencyProperty PfhdProperty = DependencyProperty.Register(nameof(Pfhd), typeof(double), typeof(LevelIndicator), new PropertyMetadata(0.0));

    public double Pfhd
    {
        get => (double)GetValue(PfhdProperty);
        set => SetValue(PfhdProperty, value);
    }

    public static readonly DependencyProperty RequiredPerformanceLevelProperty = DependencyProperty.Register(nameof(RequiredPerformanceLevel), typeof(PerformanceLevel), typeof(LevelIndicator), new PropertyMetadata(PerformanceLevel.None));

    public PerformanceLevel RequiredPerformanceLevel
    {
        get => (PerformanceLevel)GetValue(RequiredPerformanceLevelProperty);
        set => SetValue(RequiredPerformanceLevelProperty, value);
    }

    public static readonly DependencyProperty RequiredSafetyIntegrityLevelProperty = DependencyProperty.Register(nameof(RequiredSafetyIntegrityLevel), typeof(SafetyIntegrityLevel), typeof(LevelIndicator), new PropertyMetadata(SafetyIntegrityLevel.None));

    public SafetyIntegrityLevel RequiredSafetyIntegrityLevel
    {
        get => (SafetyIntegrityLevel)GetValue(RequiredSafetyIntegrityLevelProperty);
        set => SetValue(RequiredSafetyIntegrityLevelProperty, value);
    }

    public static readonly DependencyProperty SafetyIntegrityLevelProperty = DependencyProperty.Register(nameof(SafetyIntegrityLevel), typeof(SafetyIntegrityLevel), typeof(LevelIndicator), new PropertyMetadata(SafetyIntegrityLevel.None));

    public SafetyIntegrityLevel SafetyIntegrityLevel
    {
        get => (SafetyIntegrityLevel)GetValue(SafetyIntegrityLevelProperty);
        set => SetValue(SafetyIntegrityLevelProperty, value);
    }

    /// <summary>
    /// Defaults to None, like the level properties.
    /// </summary>
    public static readonly DependencyProperty StandardProperty = DependencyProperty.Register(nameof(Standard), typeof(SafetyStandard), typeof(LevelIndicator), new PropertyMetadata(SafetyStandard.None));

    public SafetyStandard Standard
    {
        get => (SafetyStandard)GetValue(StandardProperty);
        set => SetValue(StandardProperty, value);
    }
}
