/*
 * Lists the braking modules a DC link could use and keeps its current line and braking modules in
 * step with the project. The constructor takes a snapshot of both module lists. Initialize
 * registers for three DC link notification codes and, through the registration helper, for each
 * braking module and for each line module with the line-module code set. On Notify the helper
 * adjusts registrations for created or removed modules, then both lists are re-read and
 * ModuleConfigChanged fires. GetPossibleBrakingModules gathers primary-product order numbers from
 * line modules and assigned axes' motor modules, queries the database with the line voltage and
 * sorts the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DCLink.Infrastructure.Commons;
using Desktop.DCLink.Infrastructure.Factories;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.DCLink.DomainServices;
using Shared.DCLink.DomainServices.Helpers;
using Shared.DCLink.Infrastructure.Adapter.Interfaces;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Project.Infrastructure.Adapter.Interfaces;


namespace Desktop.DCLink.UI.Backend.Arrangement.BrakingModule;

public class BrakingResistorsController : IController, IChangeNotifiable
{
    
    private readonly IChangeObserver _changeObserver;
    private readonly IProject _project;
    private readonly IDCLink _dcLink;
    private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
    private readonly IDimSpecProviderFactory _dimSpecProviderFactory;


    /// <summary>
    /// Returns the field's current list. Notify replaces that list, so a caller holding an earlier
    /// reference keeps the old one.
    /// </summary>
    public List<IBrakingModule> BrakingModules => _brakingModules;


    private List<IBrakingModule> _brakingModules;

    /// <summary>
    /// Readonly, so Notify clears and refills it in place instead of replacing it.
    /// </summary>
    private readonly List<ILineModule> _lineModules;

    /// <summary>
    /// The same set is used when registering each line module and when the helper handles
    /// notifications, so both work with identical codes.
    /// </summary>
    private readonly HashSet<int> _lineModuleNotifications = [40003];
    public EventHandler ModuleConfigChanged;

    private readonly DcLinkRegistrationHelper _registrationHelper;
    
    public BrakingResistorsController(
        IChangeObserver changeObserver,
        IProject project,
        IDCLink dcLink,
        IDBAdapterForFreqConv dbAdapterForFreqConv,
        IDimSpecProviderFactory dimSpecProviderFactory)
    {
        _changeObserver = changeObserver;
        _project = project;
        _dcLink = dcLink;
        _dbAdapterForFreqConv = dbAdapterForFreqConv;
        _dimSpecProviderFactory = dimSpecProviderFactory;

        // A null DC link or a null module list gives an empty line module list, while the braking
        // module list can stay null.
        _lineModules = _dcLink?.GetLineModules()?.ToList() ?? [];
        _brakingModules = _dcLink?.GetBrakingModules();

        _registrationHelper = new DcLinkRegistrationHelper(changeObserver, project, this);
    }

    public void Initialize()
    {
        _changeObserver.Register(this, _dcLink.Id, [
            80021,
            80022,
            80023
        ]);

        // Reads the braking modules from the DC link again instead of using the constructor
        // snapshot.
        foreach (var brakingModule in _dcLink.GetBrakingModules())
        {
            _registrationHelper.RegisterForBrakingModule(brakingModule.Id);
        }

        foreach (var lineModule in _lineModules)
        {
            _registrationHelper.RegisterForLineModule(lineModule.Id, _lineModuleNotifications);
        }
    }

    public void Deinitialize()
    {
        _registrationHelper.UnRegisterAll();
    }
    
    public IReadOnlyList<BrakingModuleData> GetPossibleBrakingModules()
    {
        var lineModuleOrderNumbers = _lineModules
            .SelectMany(x => x.GetArticles().Where(a => a.Type == ArticleType.PrimaryProduct).Select(e => e.OrderNumber))
            .ToArray();
        
        // An axis without a motor module contributes no order numbers instead of failing.
        var motorModuleOrderNumbers = _dcLink.GetAssignedAxes()
            .Select(axisId => _project.GetAxis(axisId)).Select(axis => axis.GetMotorModule())
            .SelectMany(momo =>
                momo?.GetArticles().Where(x => x.Type == ArticleType.PrimaryProduct).Select(x => x.OrderNumber) ?? [])
            .ToArray();

        var dimSpecProvider = _dimSpecProviderFactory.Create(_dcLink.Id);

        var brakingModuleProvider = new BrakingModuleProvider(_dbAdapterForFreqConv);
        var brakingModules = brakingModuleProvider.GetPossibleBrakingModulesFromDb(
            lineModuleOrderNumbers,
            motorModuleOrderNumbers,
            dimSpecProvider.LineVoltage);
        
        // Example: modules with construction types B, A, B come back as A, B, B. OrderBy keeps the
        // database order among modules of equal type.
        return brakingModules.OrderBy(x => x.TypeOfConstruction).ToArray();
    }

    public BrakingModuleData GetBrakingModuleById(string selectedModuleId)
    {
        // Returns null without a query when no database adapter was supplied.
        return _dbAdapterForFreqConv?.GetBrakingModuleDataById(selectedModuleId);
    }


    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {

        // Registrations are adjusted before the lists are re-read. The notification set is used
        // only by the helper; the list refresh and ModuleConfigChanged happen on every
        // notification.
        _registrationHelper.OnLineModuleCreatedOrRemoved(notifications, _lineModuleNotifications);
        _registrationHelper.OnBrakingModuleCreatedOrRemoved(notifications);
       
        _lineModules.Clear();
        _lineModules.AddRange(_dcLink?.GetLineModules()?.ToList() ?? []);
        _brakingModules = _dcLink?.GetBrakingModules();
        ModuleConfigChanged?.Invoke(this, EventArgs.Empty);
    }


    Type IChangeNotifiable.GetType()
    {
        return this.GetType();
    }

}
