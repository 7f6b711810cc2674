/*
 * Shares the state common to the IEC and UL infeed settings pages: frequency, maximum
 * short-circuit current, electrical standard and the option lists for the first two. It also keeps
 * the infeed group and service container that derived pages use to load and navigate. Host change
 * notifications arrive through IStatusUpdateListener and rerun the page's Initialize. A command
 * navigates to the main circuit page.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Product.Objects.MainCircuit.Modules;

namespace Siemens.Dalrilin.CPD.Product.Objects.Infeed.ViewModels;

public class InfeedViewModelBase : ConfigPageViewModel, IStatusUpdateListener
{
    [ShouldTriggerSave]
    public int Frequency
    {
        get => m_Frequency;
        set => SetAndNotify(ref m_Frequency, value);
    }

    [ShouldTriggerSave]
    public double IkMax
    {
        get => m_IkMax;
        set => SetAndNotify(ref m_IkMax, value);
    }

    [ShouldTriggerSave]
    public ElectricalStandard ElectricalStandard
    {
        get => m_ElectricalStandard;
        set => SetAndNotify(ref m_ElectricalStandard, value);
    }

    internal ICpdServiceContainer Services { get; }
    internal IReadOnlyGroup InfeedGroup { get; }

    /// <summary>
    /// Derived constructors fill these lists before calling Initialize.
    /// </summary>
    public IEnumerable<int> FrequencyOptions { get; protected set; }
    public IEnumerable<ElectricalStandard> ElectricalStandardOptions { get; protected set; }

    public ICommand NavigateToMainCircuitCommand { get; private set; }

    private ElectricalStandard m_ElectricalStandard;
    private int m_Frequency;
    private double m_IkMax;


    /// <summary>
    /// Culture and session storage are fetched with null-conditional access, so null services
    /// passes nulls to the base page. A null infeed group is rejected by the assertion.
    /// </summary>
    public InfeedViewModelBase(IReadOnlyGroup infeedGroup, ICpdServiceContainer services) : base(services?.Backend.CultureProvider.GetCurrentCulture(), services?.Backend.SessionStorage)
    {
        ArgumentValidator.AssertNotNull(() => infeedGroup);

        InfeedGroup = infeedGroup;
        Services = services;
        NavigateToMainCircuitCommand = new DelegateCommand(NavigateToMainCircuit);
    }

    public void OnStatusChanged()
    {
        // Initialize is overridden by the IEC and UL pages to reload their properties from the
        // infeed group without triggering a save.
        Initialize();
    }

    protected virtual void NavigateToMainCircuit()
    {
        // Navigation targets the main circuit module's shared reference instance, not a specific
        // group.
        Services.Platform.NavigationService.Navigate(MainCircuitModule.ReferenceInstance);
    }
}
