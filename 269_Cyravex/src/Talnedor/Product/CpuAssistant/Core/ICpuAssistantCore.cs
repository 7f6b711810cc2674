/*
 * Declares the central service contract of a CpuAssistant. It exposes the services the assistant
 * uses, including the business state machine client, wizard, locale, search, dialogs, printing,
 * configuration and load calculators, and it holds the current device. It also offers catalog,
 * property, schedule and load queries, plus operations to place or remove a CPU. Most queries
 * return Tasks, and device changes are published through an async event. The contract is
 * disposable and also inherits a property service wrapper interface.
 */
using System;
using System.Collections.Generic;
using Cyravex.Base.Locale;
using Cyravex.Base.Services;
using Cyravex.Base.SelectionTool.Printing;
using Cyravex.Base.Windows.Prism;
using Cyravex.Base.Windows.Prism.Dialogs;
using Cyravex.Base.Windows.Prism.Dialogs.InfoWaiting;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Collections.ObjectModel;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core
{
    
    /// <summary>
    /// Kinds of change, numbered Add 0, Remove 1, Modify 2; Add is the default value.
    /// </summary>
    public enum ChangedActions
    {
        Add,
        Remove,
        Modify
    }

    public interface ICpuAssistantCore : IDisposable, Properties.ICpuAssistantPropertyServiceWrapper
    {

        IAccessoryTypeService AccessoryTypeService { get; }
        
        IStateMachineClientBusiness BusinessStateMachineClient { get; }
        
        IConfigurationWizardService ConfigurationWizardService { get; }
        
        ILocaleAppComponent CultureService { get; }
        
        /// <summary>
        /// The only settable member, so it is the one piece of state callers can replace directly.
        /// </summary>
        Device CurrentDevice { get; set; }
        
        IMlfbSearchService MlfbSearchService { get; }
        
        ISolutionGraph SolutionGraph { get; }
        
        IUserSelectionService UserSelectionService { get; }

        IInfoWaitingPopUpService InfoWaitingPopUpService { get; }
        
        IDialogService DialogService { get; }

        IPrintManager PrintManager { get; }

        IConfiguration Configuration { get; }

        ICpuLoadCalculatorFactory CpuLoadCalculatorFactory { get; }

        IEnumerable<ICatalogItem> GetCatalog();

        /// <summary>
        /// returns the device cpu servcie or null if there is no cpu in device or the cpu is an IPC
        /// </summary>
        /// <returns></returns>
        Slot GetCpuSlot();

        System.Threading.Tasks.Task<IEnumerable<ValueObjects.IPropertyItem>> GetProperties(string propertiesTarget);

        System.Threading.Tasks.Task<ISchedule> GetSchedule(ICatalogItem catalogItem);
        
        ObservableDictionary<string, double> GetLoadsSummary(ICatalogItem catalogItem);

        void Initialize();

        bool IsPlacedInRack(ICatalogItem cpu);

        /// <summary>
        /// Returns a plain pair, while GetFailsafeLoad returns a nullable pair, so callers of the
        /// latter must check HasValue before using Key or Value.
        /// </summary>
        KeyValuePair<string, ValueWithUnit> GetCpuLoad(
            ICpuLoadCalculator calculator,
            CpuAssistantHelper helper
        );

        KeyValuePair<string, ValueWithUnit>? GetFailsafeLoad(
            ICpuLoadCalculator calculator,
            CpuAssistantHelper helper
        );

        void PlacedInRack(ICatalogItem cpu, Core.ValueObjects.AccessoriesSelection accessoriesSelection);

        void ShowInformation(ICatalogItem catalogItem);

        string TryGetLocalizedDisableText(ICatalogItem catalogItem);

        /// <summary>
        /// Multicast Func event: invoking it directly yields only the last subscriber's Task, so
        /// awaiting every handler needs GetInvocationList.
        /// </summary>
        event Func<IEnumerable<AssistantChangedNotification<Device>>, System.Threading.Tasks.Task> DeviceChangedAsync;

        System.Threading.Tasks.Task<IEnumerable<Base.ViewModels.Popups.ILoadDetailItem>> GetLoadDetailsItems(
            ICatalogItem catalogItem,
            bool waitForResults = false
        );

        System.Threading.Tasks.Task ResetProperties(string propertiesTarget);

        void RemovePluggedCpu();
    }
}
