/*
 * Holds a zoom factor that coercion keeps between MinZoomLevel and MaxZoomLevel. It offers
 * increase and decrease commands, created in the constructor, that move the factor by
 * ZoomLevelStep. Every write to ZoomLevel, whether from a command or a binding, passes through
 * CoerceZoomLevel.
 */
using Microsoft.Practices.Prism.Commands;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Desktop.Common.UI.Controls
{
  /// <summary>
  /// Control that offers zoom functionality.
  /// </summary>
  public class ZoomControl : Control
  {
    #region Dependency properties

    /// <summary>
    /// Defaults to 1. MinZoomLevel and MaxZoomLevel have no change callbacks, so changing them
    /// later does not by itself re-coerce the current ZoomLevel.
    /// </summary>
    public static readonly DependencyProperty ZoomLevelProperty = DependencyProperty.Register("ZoomLevel", typeof(double), typeof(ZoomControl), new PropertyMetadata(1d, OnZoomLevelChanged, CoerceZoomLevel));
    public static readonly DependencyProperty MinZoomLevelProperty = DependencyProperty.Register("MinZoomLevel", typeof(double), typeof(ZoomControl), new PropertyMetadata(0.1d));
    public static readonly DependencyProperty MaxZoomLevelProperty = DependencyProperty.Register("MaxZoomLevel", typeof(double), typeof(ZoomControl), new PropertyMetadata(2d));
    public static readonly DependencyProperty ZoomLevelStepProperty = DependencyProperty.Register("ZoomLevelStep", typeof(double), typeof(ZoomControl), new PropertyMetadata(0.1d));
    /// <summary>
    /// These two commands are assigned in the constructor. FitToScreenCommand is not, so it stays
    /// null unless a consumer sets it.
    /// </summary>
    public static readonly DependencyProperty IncreaseZoomLevelCommandProperty = DependencyProperty.Register("IncreaseZoomLevelCommand", typeof(ICommand), typeof(ZoomControl));
    public static readonly DependencyProperty DecreaseZoomLevelCommandProperty = DependencyProperty.Register("DecreaseZoomLevelCommand", typeof(ICommand), typeof(ZoomControl));
    public static readonly DependencyProperty FitToScreenCommandProperty = DependencyProperty.Register("FitToScreenCommand", typeof(ICommand), typeof(ZoomControl));

    #endregion

    #region Properties

    public double ZoomLevel
    {
      get => (double)GetValue(ZoomLevelProperty);
      set => SetValue(ZoomLevelProperty, value);
    }

    public double MinZoomLevel
    {
      get => (double)GetValue(MinZoomLevelProperty);
      set => SetValue(MinZoomLevelProperty, value);
    }

    public double MaxZoomLevel
    {
      get => (double)GetValue(MaxZoomLevelProperty);
      set => SetValue(MaxZoomLevelProperty, value);
    }

    public double ZoomLevelStep
    {
      get => (double)GetValue(ZoomLevelStepProperty);
      set => SetValue(ZoomLevelStepProperty, value);
    }

    public ICommand IncreaseZoomLevelCommand
    {
      get => (ICommand)GetValue(IncreaseZoomLevelCommandProperty);
      set => SetValue(IncreaseZoomLevelCommandProperty, value);
    }

    public ICommand DecreaseZoomLevelCommand
    {
      get => (ICommand)GetValue(DecreaseZoomLevelCommandProperty);
      set => SetValue(DecreaseZoomLevelCommandProperty, value);
    }

    public ICommand FitToScreenCommand
    {
      get => (ICommand)GetValue(FitToScreenCommandProperty);
      set => SetValue(FitToScreenCommandProperty, value);
    }

    #endregion Properties

    /// <summary>
    /// Initializes a new instance of the <see cref="ZoomControl"/> class.
    /// </summary>
    public ZoomControl()
    {
      // No CanExecute predicate is given, so both commands stay enabled at the limits. Invoking
      // one there leaves the value unchanged.
      this.IncreaseZoomLevelCommand = new DelegateCommand(this.OnIncreaseZoomLevel);
      this.DecreaseZoomLevelCommand = new DelegateCommand(this.OnDecreaseZoomLevel);
    }

    #region Handlers

    private void OnIncreaseZoomLevel()
    {
      // For example, with ZoomLevel 1.95, step 0.1 and max 2, the sum 2.05 is capped to 2.
      this.ZoomLevel = Math.Min(ZoomLevel + ZoomLevelStep, MaxZoomLevel);
    }

    private void OnDecreaseZoomLevel()
    {
      // For example, with ZoomLevel 0.15, step 0.1 and min 0.1, the result 0.05 is raised to 0.1.
      this.ZoomLevel = Math.Max(ZoomLevel - ZoomLevelStep, MinZoomLevel);
    }

    private static void OnZoomLevelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
    }

    private static object CoerceZoomLevel(DependencyObject d, object baseValue)
    {
      ZoomControl zoomControl = d as ZoomControl;
      if (zoomControl == null)
      {
        return baseValue;
      }

      // For example, with the defaults a value of 3 becomes 2 and 0.05 becomes 0.1. Math.Clamp
      // throws if MinZoomLevel is greater than MaxZoomLevel, so min must not exceed max.
      return Math.Clamp((double)baseValue, zoomControl.MinZoomLevel, zoomControl.MaxZoomLevel);
    }

    #endregion Handlers
  }
}
