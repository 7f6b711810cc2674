/*
 * Code-behind for a WPF list control that shows motor base types, with a filter button, an error
 * view and a progress display. Callers configure it only through dependency properties, and it
 * reports back through two bubbling routed events. The filter button click becomes
 * FilterButtonClick. A double-click on the list first acts on the DataContext: if it is one of
 * five known list view model types, the control records a statistic and runs that view model's
 * select command. It then raises ListViewMouseDoubleClick. The DataContext is expected to be set
 * by the host and is read only at the moment of the double-click.
 */
using Desktop.Motor.UI.Frontend.Common.ViewModels;
using Desktop.Common.Infrastructure.Statistics;
using Shared.Common.ApplicationServices.Commons;
using Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors;
using Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors;
using Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems;
using Shared.Motor.ApplicationServices.SS_FindSuitableMotors;
using Shared.Motor.DomainModel;
using System;
using System.Collections;
using System.Windows;
using System.Windows.Input;
using Desktop.Motor.UI.Frontend.LinearMotor.ViewModels;

namespace Desktop.Motor.UI.Frontend.Common.Controls
{
    public partial class BaseTypeListArea
    {
        #region Construction
        /// <summary>
        /// InitializeComponent must run before anything else so that the elements and handler
        /// hookups declared in the markup exist.
        /// </summary>
        public BaseTypeListArea()
        {
            InitializeComponent();
        }
        #endregion

        #region Filterometer

        // ReSharper disable once InconsistentNaming
#pragma warning disable CA1707
        public static readonly DependencyProperty FilterButtonCommandProperty =
            DependencyProperty.Register("FilterButtonCommand", typeof(ICommand), typeof(BaseTypeListArea));
#pragma warning restore CA1707
        /// <summary>
        /// WPF bindings and styles read and write FilterButtonCommandProperty directly, so any
        /// logic added to these accessors would be skipped by them.
        /// </summary>
        public ICommand FilterButtonCommand
        {
            get { return (ICommand)GetValue(FilterButtonCommandProperty); }
            set { SetValue(FilterButtonCommandProperty, value); }
        }

        // ReSharper disable once InconsistentNaming
#pragma warning disable CA1707
        public static readonly RoutedEvent FilterButtonClickEvent = EventManager.RegisterRoutedEvent(
            nameof(FilterButtonClick), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BaseTypeListArea));
#pragma warning restore CA1707
        /// <summary>
        /// The event is registered with RoutingStrategy.Bubble, so handlers on any ancestor element
        /// also receive it after handlers on this control.
        /// </summary>
        public event RoutedEventHandler FilterButtonClick
        {
            add => AddHandler(FilterButtonClickEvent, value);
            remove => RemoveHandler(FilterButtonClickEvent, value);
        }

        /// <summary>
        /// A new RoutedEventArgs is raised with no source set, so RaiseEvent makes this control the
        /// source rather than the inner button.
        /// </summary>
        private void FilterButton_OnClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(FilterButtonClickEvent));
        }
        #endregion

        #region Error View continer

        // ReSharper disable once InconsistentNaming
#pragma warning disable CA1707
        public static readonly DependencyProperty ErrorViewVisibilityProperty =
            DependencyProperty.Register("ErrorViewVisibility", typeof(Visibility), typeof(BaseTypeListArea));
#pragma warning restore CA1707
        /// <summary>
        /// Registered with no metadata, so the default is default(Visibility), which is Visible,
        /// until a binding or setter changes it.
        /// </summary>
        public Visibility ErrorViewVisibility
        {
            get { return (Visibility)GetValue(ErrorViewVisibilityProperty); }
            set { SetValue(ErrorViewVisibilityProperty, value); }
        }

        // ReSharper disable once InconsistentNaming
#pragma warning disable CA1707
        public static readonly DependencyProperty ErrorViewDataContextProperty =
            DependencyProperty.Register("ErrorViewDataContext", typeof(object), typeof(BaseTypeListArea));
#pragma warning restore CA1707
        /// <summary>
        /// Typed as object, so any error view model can be passed through without a type check.
        /// </summary>
        public object ErrorViewDataContext
        {
            get { return GetValue(ErrorViewDataContextProperty); }
            set { SetValue(ErrorViewDataContextProperty, value); }
        }
        #endregion

        #region Progress

        // ReSharper disable once InconsistentNaming
#pragma warning disable CA1707
        public static readonly DependencyProperty IsBusyProperty =
            DependencyProperty.Register("IsBusy", typeof(bool), typeof(BaseTypeListArea));
#pragma warning restore CA1707
        /// <summary>
        /// The default is false because no metadata is given.
        /// </summary>
        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }

        // ReSharper disable once InconsistentNaming
#pragma warning disable CA1707
        public static readonly DependencyProperty ProgressProperty =
            DependencyProperty.Register("Progress", typeof(double), typeof(BaseTypeListArea));
#pragma warning restore CA1707
        /// <summary>
        /// There is no coercion or validation callback, so any double is stored, including
        /// negatives and NaN, and the default is 0.0.
        /// </summary>
        public double Progress
        {
            get { return (double)GetValue(ProgressProperty); }
            set { SetValue(ProgressProperty, value); }
        }

        // ReSharper disable once InconsistentNaming
#pragma warning disable CA1707
        public static readonly DependencyProperty ProgressVisibilityProperty =
            DependencyProperty.Register("ProgressVisibility", typeof(Visibility), typeof(BaseTypeListArea));
#pragma warning restore CA1707
        /// <summary>
        /// Like ErrorViewVisibility, this defaults to Visible when nothing sets it.
        /// </summary>
        public Visibility ProgressVisibility
        {
            get { return (Visibility)GetValue(ProgressVisibilityProperty); }
            set { SetValue(ProgressVisibilityProperty, value); }
        }
        #endregion

        #region ListView

        // ReSharper disable once InconsistentNaming
#pragma warning disable CA1707
        public static readonly DependencyProperty ListViewItemWidthProperty =
            DependencyProperty.Register("ListViewItemWidth", typeof(double), typeof(BaseTypeListArea));
#pragma warning restore CA1707
        /// <summary>
        /// The default is 0.0 because no metadata is given.
        /// </summary>
        public double ListViewItemWidth
        {
            get { return (double)GetValue(ListViewItemWidthProperty); }
            set { SetValue(ListViewItemWidthProperty, value); }
        }

        // ReSharper disable once InconsistentNaming
#pragma warning disable CA1707
        public static readonly DependencyProperty ListViewItemSourceProperty =
            DependencyProperty.Register("ListViewItemSource", typeof(IEnumerable), typeof(BaseTypeListArea));
#pragma warning restore CA1707
        /// <summary>
        /// The non-generic IEnumerable lets any collection type be bound, whether typed or
        /// observable.
        /// </summary>
        public IEnumerable ListViewItemSource
        {
            get { return (IEnumerable)GetValue(ListViewItemSourceProperty); }
            set { SetValue(ListViewItemSourceProperty, value); }
        }

        // ReSharper disable once InconsistentNaming
#pragma warning disable CA1707
        public static readonly DependencyProperty ListViewSelectedItemProperty =
            DependencyProperty.Register("ListViewSelectedItem", typeof(object), typeof(BaseTypeListArea));
#pragma warning restore CA1707
        /// <summary>
        /// The property is registered without BindsTwoWayByDefault metadata, so bindings to it are
        /// one-way unless their Mode says otherwise.
        /// </summary>
        public object ListViewSelectedItem
        {
            get { return GetValue(ListViewSelectedItemProperty); }
            set { SetValue(ListViewSelectedItemProperty, value); }
        }

        // ReSharper disable once InconsistentNaming
#pragma warning disable CA1707
        public static readonly RoutedEvent ListViewMouseDoubleClickEvent = EventManager.RegisterRoutedEvent(
            nameof(ListViewMouseDoubleClick), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(BaseTypeListArea));
#pragma warning restore CA1707

        /// <summary>
        /// This bubbles the same way FilterButtonClick does, and it is raised after the
        /// DataContext-specific selection has run.
        /// </summary>
        public event RoutedEventHandler ListViewMouseDoubleClick
        {
            add => AddHandler(ListViewMouseDoubleClickEvent, value);
            remove => RemoveHandler(ListViewMouseDoubleClickEvent, value);
        }

        // To raise the ListViewMouseDoubleClick event
        private void ListView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Type patterns match only these exact generic instantiations or their subclasses. A
            // DataContext of any other type, or null, skips every case, so nothing is recorded or
            // executed, but the event below is still raised.
            switch (DataContext)
            {
                // Motor list case: the statistic is recorded before SelectMotorCommand runs, so it
                // is logged even if the command then fails. The clicked control is passed as the
                // command parameter.
                case AbstractBaseTypeListViewModel<IServiceBase<FindSuitableMotorsInput, FindSuitableMotorsResult>, FindSuitableMotorsInput,
                    FindSuitableMotorsResult, MotorBaseTypeData> motorListViewModel:
                    motorListViewModel.StatisticService.Record(StatisticEventId.BasetypeSelectedViaSelectButton);
                    motorListViewModel.SelectMotorCommand.Execute(sender);
                    break;

                // Geared motor list case: it follows the same record-then-select order, using the
                // geared motor service types.
                case AbstractBaseTypeListViewModel<IServiceBase<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult>,
                FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult, MotorBaseTypeData>
                    gearedMotorListViewModel:
                    gearedMotorListViewModel.StatisticService.Record(StatisticEventId.BasetypeSelectedViaSelectButton);
                    gearedMotorListViewModel.SelectMotorCommand.Execute(sender);
                    break;

                // Adapter geared motor list case: it follows the same record-then-select order.
                case AbstractBaseTypeListViewModel<IServiceBase<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult>,
                FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult, MotorBaseTypeData>
                    adapterGearedMotorListViewModel:
                    adapterGearedMotorListViewModel.StatisticService.Record(StatisticEventId.BasetypeSelectedViaSelectButton);
                    adapterGearedMotorListViewModel.SelectMotorCommand.Execute(sender);
                    break;

                // Drive system list case: it follows the same record-then-select order.
                case AbstractBaseTypeListViewModel<IServiceBase<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult>, FindSuitableDriveSystemsInput,
                    FindSuitableDriveSystemsResult, MotorBaseTypeData> driveSystemListViewModel:
                    driveSystemListViewModel.StatisticService.Record(StatisticEventId.BasetypeSelectedViaSelectButton);
                    driveSystemListViewModel.SelectMotorCommand.Execute(sender);
                    break;

                case LinearMotorListViewModel linearMotorListViewModel:
                    // Only this case guards StatisticService with ?., so a null service skips
                    // recording here, while the cases above would throw.
                    linearMotorListViewModel.StatisticService?.Record(StatisticEventId.BasetypeSelectedViaSelectButton);
                    linearMotorListViewModel.SelectMotorCommand.Execute(sender);
                    break;
            }
            // This is reached in every case, whether or not a view model matched.
            RaiseEvent(new RoutedEventArgs(ListViewMouseDoubleClickEvent));
        }
        #endregion
    }
}
