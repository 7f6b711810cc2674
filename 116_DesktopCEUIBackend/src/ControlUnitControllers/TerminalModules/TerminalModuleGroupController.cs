/*
 * Keeps the list of terminal modules for one control unit, lets the user add, remove and change
 * them, and writes each change back through the control unit adapter. The list is loaded from the
 * adapter at construction. Once Initialize has registered with the change observer, it is reloaded
 * on every change notification, and Deinitialize drops all registrations. Replacing the whole list
 * raises TerminalModulesHaveChanged, while in-place edits bypass the setter. The default type for
 * a new module and the offered types depend on the CNC software of the CPU assigned to the control
 * electronics group.
 */
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.TerminalModules;
using Shared.CE.DomainModel.Validation;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.CE.DomainServices.TerminalModules;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.DateTime;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using OccurredNotifications = System.Collections.Generic.IReadOnlySet<Shared.Common.Infrastructure.Commons.ChangeListener.OccurredNotifications>;

namespace Desktop.CE.UI.Backend.ControlUnitControllers.TerminalModules;

public class TerminalModuleGroupController : IController, IChangeNotifiable
{
    private readonly IControlUnitAdapter _controlUnitAdapter;
    private readonly ISizerGlobalization _globalization;
    private readonly IDBAdapterForControlElectronics _dbAdapter;
    private readonly IReadOnlyControlElectronicsGroup _controlElectronicsGroupAdapter;
    private readonly IDateTimeProvider _dateTimeProvider;
    private readonly IChangeObserver _changeObserver;
    private readonly IControlElectronicsAdapter _ceAdapter;

    /// <summary>
    /// Notification codes watched on the control electronics group id. Any of these, or of the
    /// control unit codes below, triggers a full reload in Notify.
    /// </summary>
    private readonly HashSet<int> _controlElectronicsGroupNotifications = [90000];
    private readonly HashSet<int> _controlUnitNotifications = [90102,
                                                               90104,
                                                               90106];

    public event EventHandler? TerminalModulesHaveChanged;
    private IList<TerminalModuleContainer> _terminalModules;

    public TerminalModuleGroupController(IChangeObserver changeObserver, IControlUnitAdapter controlUnitAdapter, IDBAdapterForControlElectronics dbAdapter, ISizerGlobalization globalization, IDateTimeProvider dateTimeProvider,
        IReadOnlyControlElectronicsGroup controlElectronicsGroupAdapter, IControlElectronicsAdapter ceAdapter)
    {
        _changeObserver = changeObserver;
        _controlUnitAdapter = controlUnitAdapter;
        _dbAdapter = dbAdapter;
        _globalization = globalization;
        _dateTimeProvider = dateTimeProvider;
        _controlElectronicsGroupAdapter = controlElectronicsGroupAdapter;
        _ceAdapter = ceAdapter;
        // Starting with an empty list keeps the null-Id check in LoadTerminalModules from running
        // on null, so the first load takes the replace-all branch.
        TerminalModules = new List<TerminalModuleContainer>();
        LoadTerminalModules();
    }

    public IList<TerminalModuleContainer> TerminalModules
    {
        get { return _terminalModules; }
        private set
        {
            _terminalModules = value;
            TerminalModulesHaveChanged?.Invoke(this, new EventArgs());
        }
    }

    public void RemoveTerminalModule(string id)
    {
        // Builds a new list without the matching id, so the setter raises
        // TerminalModulesHaveChanged. An unknown id leaves the contents unchanged, but the list is
        // still saved.
        TerminalModules = TerminalModules.Where(x => !x.Id!.Equals(id)).ToList();
        _controlUnitAdapter.SaveTerminalModules(TerminalModules);
    }

    public void AddNewTerminalModule()
    {
        string name = "";
        bool isFound = false;
        string nameFormat = _globalization.GetTranslatedText("ID_TerminalModuleNamesWithIndex", true);
        int index = 1;
        // Tries indexes 1, 2, 3 and so on until the formatted name is unused. Example: with the
        // names for 1 and 2 taken, the name for 3 is chosen.
        while (!isFound)
        {
            name = string.Format(nameFormat, index++);
            if (TerminalModules.All(x => !x.Name.Equals(name)))
            {
                isFound = true;
            }
        }

        string cpuId = _controlElectronicsGroupAdapter.GetAssignedCPUId();
        string cncSw = _ceAdapter.GetCncSoftware(cpuId);
        
        TerminalModule terminalModuleType = GetDefaultTerminalModuleType(cncSw);
        // The new container has no Id, and a later LoadTerminalModules call swaps it for the
        // stored entry with the same name. Adding in place does not raise
        // TerminalModulesHaveChanged.
        TerminalModules.Add(new TerminalModuleContainer
        {
            PerformanceLevel = PerformanceLevel.High,
            Name = name,
            TerminalModuleType = terminalModuleType,
            OrderNumber = GetOrderNumberFromType(terminalModuleType),
            CreationTime = _dateTimeProvider.UtcNow
        });
        _controlUnitAdapter.SaveTerminalModules(TerminalModules);
    }

    public void Initialize()
    {
        // Both registrations use this instance, so the single UnRegisterAll in Deinitialize
        // removes both.
        _changeObserver.Register(this, _controlElectronicsGroupAdapter.Id, _controlElectronicsGroupNotifications);
        _changeObserver.Register(this, _controlUnitAdapter.Id, _controlUnitNotifications);
    }

    public void Deinitialize()
    {
        _changeObserver.UnRegisterAll(this);
    }

    private void LoadTerminalModules()
    {
        IList<TerminalModuleContainer> tms = _controlUnitAdapter.GetTerminalModules();
        // Only the first entry with a null Id is replaced, matched by name against the freshly
        // loaded list. The event is raised by hand because an index assignment bypasses the
        // setter. Otherwise the whole list is replaced.
        if (TerminalModules.Any(x => x.Id == null))
        {
            TerminalModuleContainer defaultContainer = TerminalModules.FirstOrDefault(x => x.Id == null);
            TerminalModuleContainer updatedContainer = tms.FirstOrDefault(x => x.Name.Equals(defaultContainer.Name));
            TerminalModules[TerminalModules.IndexOf(defaultContainer)] = updatedContainer;
            TerminalModulesHaveChanged?.Invoke(this, new EventArgs());
        }
        else
        {
            TerminalModules = tms;
        }
    }

    /// <summary>
    /// Applies the new terminal module type. The performance can be also updated.
    /// If the type was changed, performance level version 3 is used as default value.
    /// </summary>
    public void ChangeModule(string id, TerminalModule selectedType, string name, PerformanceLevel performanceLevel)
    {
        TerminalModuleContainer terminalModule = TerminalModules.FirstOrDefault(x => x.Id.Equals(id));
        int i = TerminalModules.IndexOf(terminalModule);
        // A new container replaces the old one at the same index, keeping its Id and CreationTime
        // and looking up the order number again for the selected type. The given performance level
        // is kept only when the type is unchanged; a new type resets it to High.
        TerminalModules[i] = new TerminalModuleContainer
        {
            Id = terminalModule.Id,
            TerminalModuleType = selectedType,
            Name = name,
            PerformanceLevel = terminalModule.TerminalModuleType == selectedType
                ? performanceLevel
                : PerformanceLevel.High,
            OrderNumber = GetOrderNumberFromType(selectedType),
            CreationTime = terminalModule.CreationTime,
        };
        _controlUnitAdapter.SaveTerminalModules(TerminalModules);
    }

    public IEnumerable<TerminalModule> GetSupportedTerminalModules()
    {
        string cpuId = _controlElectronicsGroupAdapter.GetAssignedCPUId();
        string cncSw = _ceAdapter.GetCncSoftware(cpuId);
        
        IEnumerable<TerminalModule> allSupportedTerminalModules = _controlUnitAdapter.GetSupportedTerminalModules(cncSw);

        TerminalModuleValidationData validationData = _controlUnitAdapter.GetTerminalModuleValidationData();
        // Removes the types that the control unit's validation data lists as non-compatible from
        // those the CNC software supports.
        return allSupportedTerminalModules.Except(validationData.Values.NonCompatibleTerminalModules);
    }

    private string GetOrderNumberFromType(TerminalModule type)
    {
        // Looks the data up by the type's string form; yields null when no record exists.
        return _dbAdapter.GetTerminalModuleData(type.ToString())?.OrderNumber;
    }

    private TerminalModule GetDefaultTerminalModuleType(string cncSoftware)
    {
        List<TerminalModule> supportedTerminalModules = _controlUnitAdapter.GetSupportedTerminalModules(cncSoftware).ToList();

        // Example: with FeatureModule supported, exactly 15 modules present and none of them a
        // FeatureModule, the sixteenth module becomes a FeatureModule. At any other count, the
        // first non-FeatureModule type in the sorted list is used.
        if (supportedTerminalModules.Contains(TerminalModule.FeatureModule)
            && TerminalModules.Count == 15)
        {

            if (TerminalModules.All(x => x.TerminalModuleType != TerminalModule.FeatureModule))
            {
                return TerminalModule.FeatureModule;
            }
        }

        supportedTerminalModules.Sort(new TerminalModuleComparer());

        // If no other type remains, FirstOrDefault returns the type's default value.
        return supportedTerminalModules.FirstOrDefault(x => x != TerminalModule.FeatureModule);
    }

    public void Notify(OccurredNotifications notifications)
    {
        // The notification set is ignored; every notification reloads from the adapter.
        LoadTerminalModules();
    }

    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
