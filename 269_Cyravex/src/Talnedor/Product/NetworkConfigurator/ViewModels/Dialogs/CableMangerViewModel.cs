/*
 * Backs a dialog that picks the cable between two ports, as either a loose cable with a free
 * length or a preassembled cable with fixed lengths. One constructor takes two ports for a new
 * connection. The other takes an existing cable, its connectors and blocked flags, and looks the
 * ports up in the solution graph. InitCableManger must run first: it builds _allUsableCables from
 * the cable groups that the plugs' groups allow, then RefreshCables narrows them by assembly mode
 * into PossibleCables and chooses SelectedCable and CableLength. Setting SelectedCable or
 * UseAssembleCable repeats that refresh and raises CableChanged, and GetFinalSelectedCable turns
 * the final state into a result cable, or null when nothing changed.
 */
#region Using directives

using Cyravex.Base.Prism.SelectionTool.Helper;
using Cyravex.Business;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Specific.Network;
using Cyravex.Business.SelectionTool.Specific.Network.Ports;
using Cyravex.Business.Services;
using Cyravex.Graph;
using Cyravex.Shared.Units;
using Cyravex.Text;
using Cyravex.Talnedor.Product.NetworkConfigurator.Core;
using Cyravex.Windows.Prism;
using System;
using System.Collections.Generic;
using System.Linq;

#endregion


namespace Cyravex.Talnedor.Product.NetworkConfigurator.ViewModels.Dialogs;


public class CableMangerViewModel : ViewModelBase
{
    #region Private Fields

    /// <summary>
    /// Returned by MaxCableLength when the core is gone or the selected article has no
    /// MaxProposedOrderQuantity value.
    /// </summary>
    private const int StandardMaxCableLength = 500;
    /// <summary>
    /// Filled by FillAllUsableCables as a deferred LINQ query, so every enumeration queries
    /// GroupService again and creates new Cable objects. Single cables carry length 20 and
    /// preassembled ones length 1. Null means no plug and cable combination was found.
    /// </summary>
    private IEnumerable<Cable> _allUsableCables;
    private bool _canUserChangeAssembly;

    /// <summary>
    /// Starts at 20, the same default used for single cables in FillAllUsableCables and as the
    /// fallback in RefreshCables.
    /// </summary>
    private double _cableLength = 20;

    /// <summary>
    ///     The <see cref="_configuratorCore" />.
    /// </summary>
    private ConfiguratorCore _configuratorCore;

    /// <summary>
    ///     The <see cref="_existingLeftConnector" />.
    /// </summary>
    private IConnector _existingLeftConnector;

    /// <summary>
    ///     The <see cref="_existingRightConnector" />.
    /// </summary>
    private IConnector _existingRightConnector;

    /// <summary>
    /// Holds a text id for the "no cable" messages set by RefreshCables, and null once cables were
    /// found.
    /// </summary>
    private string _infoTextId;
    /// <summary>
    /// When set, InitByExistingCable keeps that side's existing plug Mlfb instead of every plug in
    /// the port's plug type group.
    /// </summary>
    private bool _isLeftConnectorBlocked;
    private bool _isRightConnectorBlocked;

    /// <summary>
    ///     The <see cref="_leftPort" />.
    /// </summary>
    private Port _leftPort;

    /// <summary>
    /// Holds the Length property values of the preassembled variants that share the selected
    /// cable's base Mlfb, and is filled only in assembly mode.
    /// </summary>
    private IEnumerable<double> _possibleCableLengths;

    private IEnumerable<Cable> _possibleCables;

    /// <summary>
    ///     The <see cref="_rightPort" />.
    /// </summary>
    private Port _rightPort;
    private Cable _selectedCable;
    /// <summary>
    /// Starts true. InitCableManger flips it when the first pass finds no cables, and
    /// IsAssembleCablesAllowed may force it to false.
    /// </summary>
    private bool _useAssembleCable = true;
    private readonly PortFilterFactory _portFilterFactory = new PortFilterFactory();

    #endregion Private Fields

    #region Public Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="CableMangerViewModel" /> class.
    /// </summary>
    /// <param name="configuratorCore">The configurator core.</param>
    /// <param name="leftPort">The left port.</param>
    /// <param name="rightPort">The right port.</param>
    /// <exception cref="ArgumentNullException"></exception>
    public CableMangerViewModel(ConfiguratorCore configuratorCore, Port leftPort, Port rightPort)
    {
        // The new-connection constructor leaves ExistingCable null, so initialisation always takes
        // the InitByNewCable path and GetFinalSelectedCable never returns null here.
        ArgumentNullException.ThrowIfNull(configuratorCore);
        ArgumentNullException.ThrowIfNull(leftPort);
        ArgumentNullException.ThrowIfNull(rightPort);

        _configuratorCore = configuratorCore;
        _leftPort = leftPort;
        _rightPort = rightPort;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="CableMangerViewModel" /> class.
    /// </summary>
    /// <param name="configuratorCore"><see cref="ConfiguratorCore" /></param>
    /// <param name="cable">The cable.</param>
    /// <param name="leftConnector">The left connector.</param>
    /// <param name="isLeftConnectorBlocked">if set to <c>true</c> [is left connector blocked].</param>
    /// <param name="rightConnector">The right connector.</param>
    /// <param name="isRightConnectorBlocked">if set to <c>true</c> [is right connector blocked].</param>
    /// <exception cref="ArgumentNullException"></exception>
    public CableMangerViewModel(ConfiguratorCore configuratorCore, Cable cable, IConnector leftConnector, bool isLeftConnectorBlocked, IConnector rightConnector, bool isRightConnectorBlocked)
    {
        // The edit constructor keeps the current cable and connectors so that RefreshCables can
        // preselect the existing cable and GetFinalSelectedCable can detect "no change".
        ArgumentNullException.ThrowIfNull(configuratorCore);
        ArgumentNullException.ThrowIfNull(cable);
        ArgumentNullException.ThrowIfNull(leftConnector);
        ArgumentNullException.ThrowIfNull(rightConnector);

        _configuratorCore = configuratorCore;
        ExistingCable = cable;
        _existingLeftConnector = leftConnector;
        _existingRightConnector = rightConnector;
        _isLeftConnectorBlocked = isLeftConnectorBlocked;
        _isRightConnectorBlocked = isRightConnectorBlocked;

        // The ports are resolved from the solution graph through the connectors, because this
        // constructor receives no ports.
        _leftPort = NetworkHelper.GetPort(configuratorCore.SolutionGraph, leftConnector);
        _rightPort = NetworkHelper.GetPort(configuratorCore.SolutionGraph, rightConnector);
    }

    #endregion Public Constructors

    #region Public Events

    /// <summary>
    /// The arguments are the assembly mode and the selected cable, which may be null. It is raised
    /// at the end of every SelectedCable and UseAssembleCable assignment.
    /// </summary>
    public event Action<bool, Cable> CableChanged;

    #endregion Public Events

    #region Public Properties

    public bool AreAnyPossibleCables => PossibleCables != null && PossibleCables.Any();

    /// <summary>
    ///     Gets or sets the Length of the cable.
    /// </summary>
    /// <value>
    ///     The Length of the cable.
    /// </value>
    public double CableLength
    {
        get => _cableLength;
        set
        {
            _cableLength = value;
            RaisePropertyChanged(nameof(CableLength));
        }
    }

    public bool CanUserChangeAssembly
    {
        get => _canUserChangeAssembly;
        set
        {
            _canUserChangeAssembly = value;
            RaisePropertyChanged(nameof(CanUserChangeAssembly));
        }
    }

    internal Cable ExistingCable { get; private set; }

    public string InfoTextId
    {
        get => _infoTextId;
        set
        {
            _infoTextId = value;
            RaisePropertyChanged(nameof(InfoTextId));
        }
    }

    /// <summary>
    /// Checks run in this order: a null core (for example after Dispose) gives 500, no selection
    /// gives 0, and otherwise the article's MaxProposedOrderQuantity is used, falling back to 500
    /// when it is null. For example, a property value of 100 yields 100.
    /// </summary>
    public int MaxCableLength
    {
        get
        {
            if (_configuratorCore == null)
            {
                return StandardMaxCableLength;
            }

            if (null == SelectedCable)
            {
                return 0;
            }

            var cableLengthValue = _configuratorCore.ProductService.GetArticlePropertyValue(SelectedCable.Mlfb, "MaxProposedOrderQuantity");

            if (cableLengthValue.IsNull)
            {
                return StandardMaxCableLength;
            }

            return cableLengthValue.AsInt();
        }
    }

    /// <summary>
    ///     Possible Cablelengths
    /// </summary>
    public IEnumerable<double> PossibleCableLengths
    {
        get => _possibleCableLengths;
        set
        {
            _possibleCableLengths = value;
            RaisePropertyChanged(nameof(PossibleCableLengths));
        }
    }

    /// <summary>
    ///     Gets or sets the possible cables.
    /// </summary>
    /// <value>
    ///     The possible cables.
    /// </value>
    public IEnumerable<Cable> PossibleCables
    {
        get => _possibleCables;
        set
        {
            _possibleCables = value;
            RaisePropertyChanged(nameof(PossibleCables));
            RaisePropertyChanged(nameof(AreAnyPossibleCables));
        }
    }

    /// <summary>
    ///     Gets or sets the selected cable.
    /// </summary>
    /// <value>
    ///     The selected cable.
    /// </value>
    public Cable SelectedCable
    {
        get => _selectedCable;
        set
        {
            // The field is stored first so that RefreshCable and the event see the new value.
            // Assigning null skips RefreshCable and leaves CableLength as it was.
            _selectedCable = value;

            if (null != _selectedCable)
            {
                RefreshCable(_selectedCable);
            }

            // The maximum length only matters for loose cables, whose length the user types in.
            // Preassembled lengths come from PossibleCableLengths instead.
            if (!UseAssembleCable)
            {
                RaisePropertyChanged(nameof(MaxCableLength));
            }

            RaisePropertyChanged(nameof(SelectedCable));
            UpdateCableChanged();
        }
    }

    public DelegateCommand ShowDescriptionCommand { get; }

    public bool UseAssembleCable
    {
        get => _useAssembleCable;
        set
        {
            // RefreshCables runs without the existing cable, so switching modes selects the first
            // possible entry rather than the current cable. RefreshCables assigns SelectedCable
            // itself, which raises CableChanged once before this setter raises it again.
            _useAssembleCable = value;
            RefreshCables();
            RaisePropertyChanged(nameof(UseAssembleCable));
            UpdateCableChanged();
        }
    }

    #endregion Public Properties

    #region Private Methods

    /// <summary>
    /// Looks up the parent Article of each port's source, which must implement
    /// IIdentifiable&lt;string&gt; for the cast. If either parent is flagged CablesOnExpertAdvice,
    /// RefreshCables offers no cables.
    /// </summary>
    private bool AreCablesOnExpertAdvice()
    {
        var leftParent = _configuratorCore.SolutionGraph.GetParent<Article>((IIdentifiable<string>)_leftPort.Source);
        var rightParent = _configuratorCore.SolutionGraph.GetParent<Article>((IIdentifiable<string>)_rightPort.Source);

        var leftCablesOnExpertAdvice = _configuratorCore.ProductService.GetPropertyValueById(leftParent.Mlfb, "CablesOnExpertAdvice", false);
        var rightCablesOnExpertAdvice = _configuratorCore.ProductService.GetPropertyValueById(rightParent.Mlfb, "CablesOnExpertAdvice", false);
        return leftCablesOnExpertAdvice.AsBool() || rightCablesOnExpertAdvice.AsBool();
    }

    /// <summary>
    /// Clears the event and all references so that subscribers and the core are released.
    /// Afterwards MaxCableLength returns 500, and every other member that uses the core or the
    /// ports needs them again.
    /// </summary>
    public override void Dispose()
    {
        base.Dispose();
        CableChanged = null;
        _selectedCable = null;
        _possibleCableLengths = null;
        _possibleCables = null;
        _configuratorCore = null;
        _allUsableCables = null;
        _leftPort = null;
        _rightPort = null;
        _infoTextId = null;
        ExistingCable = null;
        _isLeftConnectorBlocked = false;
        _isRightConnectorBlocked = false;
        _existingLeftConnector = null;
        _existingRightConnector = null;
    }

    /// <summary>
    ///     Fills all usable cables.
    /// </summary>
    /// <param name="cableGroups">The cable groups.</param>
    /// <param name="assembleCablesAllowed">if 'true', the list of all usable cables will also include the preassembled ones </param>
    /// <exception cref="System.ArgumentNullException">cableGroups</exception>
    private void FillAllUsableCables(string[] cableGroups, bool assembleCablesAllowed)
    {
        // An empty array is rejected with the same ArgumentNullException as null.
        if (null == cableGroups || !cableGroups.Any())
        {
            throw new ArgumentNullException(nameof(cableGroups));
        }

        // Takes the members of the given cable groups and keeps only those that also belong to the
        // "Cable" group.
        var possibleMlfbs = _configuratorCore.ProductService.GetArticleGroupMembers(null, EditionsFilterMode.Use, cableGroups);

        _allUsableCables = possibleMlfbs
                .Where(mlfb => _configuratorCore.GroupService.GetGroupNames(mlfb).Contains("Cable"))
                .Select(mlfb => new Cable(mlfb, 20));

        if (!assembleCablesAllowed)
        {
            // only single cables are on the list of all usable cables
            return;
        }

        // Add all Mlfbs of all cables with the same plugGroups for using assembled cables
        var exclusionGroups = GetExclusionGroupMembers();

        // Union drops duplicates according to Cable's equality. The added preassembled entries
        // carry length 1.
        _allUsableCables = _allUsableCables.Union(exclusionGroups.Select(mlfb => new Cable(mlfb, 1)));
    }

    /// <summary>
    ///     Gets all cable types.
    /// </summary>
    /// <returns></returns>
    /// <exception cref="NetworkConfiguratorException">cable types were not defined in database.</exception>
    private IEnumerable<string> GetAllCableTypes()
    {
        // The result is materialised so that the emptiness check and the callers' repeated
        // Contains calls do not query the service again.
        var cableTypes = _configuratorCore.GroupService.GetGroupMembers("CableGroups").ToList();

        if (!cableTypes.Any())
        {
            throw new NetworkConfiguratorException("cable types were not defined in database.");
        }

        return cableTypes;
    }

    /// <summary>
    ///     Gets the cable base mlfb.
    /// </summary>
    /// <param name="mlfb">The mlfb.</param>
    /// <returns></returns>
    /// <exception cref="ArgumentNullException">mlfb</exception>
    private string GetCableBaseMlfb(string mlfb)
    {
        // Null or empty input throws. Codes shorter than 13 characters count as their own base, so
        // they only match identical codes.
        if (string.IsNullOrEmpty(mlfb))
        {
            throw new ArgumentNullException(nameof(mlfb));
        }

        if (mlfb.Length < 13)
        {
            return mlfb;
        }

        // The characters 10 to 12 hold the length code, e.g. "6XV1871-5BH20" gives "6XV1871-5B".
        return mlfb.Remove(10, 3);
    }

    /// <summary>
    /// Gets all Mlfbs with the same plugs for assembling cables.
    /// </summary>
    /// <returns></returns>
    public IEnumerable<string> GetExclusionGroupMembers()
    {
        // Keeps each cable whose PlugType groups, compared case-insensitively by prefix, are
        // exactly the set of both ports' plug type groups. For example, ports in PlugTypeA and
        // PlugTypeB need a cable in exactly those two groups. If both ports use PlugTypeA,
        // Distinct leaves one entry and the cable must be in PlugTypeA only. "Cable" and any port
        // group without the prefix are dropped by the filter.
        var allCablesMlfbs = _configuratorCore.GroupService.GetGroupMembers("Cable");

        var leftPlugTypes = new List<string> { "Cable", _leftPort.PlugTypeGroup, _rightPort.PlugTypeGroup };
        leftPlugTypes = leftPlugTypes.Distinct().ToList();

        var exclusionCables = new List<string>();

        foreach (var cableMlfb in allCablesMlfbs)
        {
            var rightPlugTypes = _configuratorCore.GroupService.GetGroupNames(cableMlfb).ToList();
            rightPlugTypes = rightPlugTypes.Where(group => group.ToUpper().StartsWith("PlugType".ToUpper())).ToList();
            var leftPlugTypesPart = leftPlugTypes.Where(group => group.ToUpper().StartsWith("PlugType".ToUpper())).ToList();
            // Sorting both lists lets SequenceEqual compare them regardless of the order the
            // services return, but a repeated group name still makes the lists differ.
            rightPlugTypes.Sort();
            leftPlugTypesPart.Sort();
            if (rightPlugTypes.SequenceEqual(leftPlugTypesPart))
            {
                exclusionCables.Add(cableMlfb);
            }
        }

        return exclusionCables;
    }

    /// <summary>
    /// Gets the finally selected cable, or null if it doesn't differ from the existing cable.
    /// </summary>
    /// <returns></returns>
    public Cable GetFinalSelectedCable()
    {
        // For a new connection, a loose cable returns the selected Mlfb with CableLength truncated
        // to int (12.7 becomes 12). An assembled cable returns the matching preassembled Mlfb with
        // length 1.
        if (null == ExistingCable)
        {
            if (!UseAssembleCable)
            {
                  return new Cable(SelectedCable.Mlfb, (int)CableLength);
            }

            return new Cable(GetPreAssmbleCableMlfb(), 1);
        }

        // For a loose cable, a different Mlfb or a different length counts as a change. For
        // example, an existing length of 20 and a CableLength of 20.4 differ, so a new cable of
        // length 20 is returned.
        if (!UseAssembleCable)
        {
            if (SelectedCable.Mlfb != ExistingCable.Mlfb)
            {
                return new Cable(SelectedCable.Mlfb, (int)CableLength);
            }

            if (SelectedCable.Mlfb == ExistingCable.Mlfb && Math.Abs(CableLength - ExistingCable.Length) > double.Epsilon)
            {
                return new Cable(ExistingCable.Mlfb, (int)CableLength);
            }

            return null;
        }
        // This throws NetworkConfiguratorException when no variant matches the current
        // CableLength.
        var assamblecableMlfb = GetPreAssmbleCableMlfb();
        if (assamblecableMlfb == ExistingCable.Mlfb)
        {
            return null;
        }

        return new Cable(assamblecableMlfb, 1);
    }

    /// <summary>
    /// Gets the possible plug mlfbs.
    /// </summary>
    /// <param name="leftBlockedPlugMlfb">The left blocked plug mlfb.</param>
    /// <param name="rightBlockedPlugMlfb">The right blocked plug mlfb.</param>
    /// <returns></returns>
    private IEnumerable<string> GetPossiblePlugMlfbs(string leftBlockedPlugMlfb, string rightBlockedPlugMlfb)
    {
        // A blocked side contributes only its given plug Mlfb. An unblocked side contributes every
        // member of both its plug type group and "Plug". Union keeps each Mlfb once.
        var possPlugMlfbs = new List<string>();

        if (_isLeftConnectorBlocked)
        {
            possPlugMlfbs.Add(leftBlockedPlugMlfb);
        }
        else
        {
            possPlugMlfbs.AddRange(_configuratorCore.GroupService.GetIntersectGroupMembers(_leftPort.PlugTypeGroup, "Plug"));
        }

        if (_isRightConnectorBlocked)
        {
            possPlugMlfbs = possPlugMlfbs.Union(new[] { rightBlockedPlugMlfb }).ToList();
        }
        else
        {
            possPlugMlfbs = possPlugMlfbs.Union(_configuratorCore.GroupService.GetIntersectGroupMembers(_rightPort.PlugTypeGroup, "Plug")).ToList();
        }

        return possPlugMlfbs;
    }
    /// <summary>
    /// Returns the first usable entry that has the selected cable's base Mlfb and a Length property
    /// equal to CableLength. For example, with variants of length 2, 5 and 10 and a CableLength of
    /// 5, the length-5 variant is returned. It needs a selected cable and a filled
    /// _allUsableCables.
    /// </summary>
    public string GetPreAssmbleCableMlfb()
    {
        var selectebasisMlfb = GetCableBaseMlfb(SelectedCable.Mlfb);
        foreach (var cableCombi in _allUsableCables)
        {
            var currentBasisMlfb = GetCableBaseMlfb(cableCombi.Mlfb);
            if (selectebasisMlfb == currentBasisMlfb)
            {
                var cableLength = _configuratorCore.ProductService.GetArticlePropertyValue(cableCombi.Mlfb, "Length");
                var cableLengthAsDouble = cableLength.AsDouble();
                if (!cableLength.IsNull && Math.Abs(cableLengthAsDouble - CableLength) < double.Epsilon)
                {
                    return cableCombi.Mlfb;
                }
            }
        }
        throw new NetworkConfiguratorException("No cable found.");
    }

    /// <summary>
    /// Inits the by existing cable.
    /// </summary>
    private void InitByExistingCable()
    {
        // Setting the mode here already runs RefreshCables against whatever _allUsableCables holds
        // now. The RefreshCables call in InitCableManagerInternal later recomputes the lists.
        var preassambled = _configuratorCore.ProductService.GetArticlePropertyValue(ExistingCable.Mlfb, "Preassambled");
        UseAssembleCable = preassambled.AsBool();

        // Falls back to the full search when both connectors are of type Connector or when
        // areBlockers is true, which means neither side is blocked.
        var isDefaultCable = _existingLeftConnector is Connector && _existingRightConnector is Connector;
        var areBlockers = !_isLeftConnectorBlocked && !_isRightConnectorBlocked;
        if (isDefaultCable || areBlockers)
        {
            InitByNewCable();
            return;
        }
        // Runs only when both connectors are Plug instances. Otherwise _allUsableCables keeps its
        // previous value.
        if (_existingLeftConnector is Plug existingLeftPlug && _existingRightConnector is Plug existingRightPlug)
        {
            var possPlugMlfbs = GetPossiblePlugMlfbs(existingLeftPlug.Mlfb, existingRightPlug.Mlfb).ToList();
            if (!possPlugMlfbs.Any())
            {
                return;
            }

            // get all valid types
            var allCableTypes = GetAllCableTypes().ToList();

            var validCableTypes = new List<string>();

            var firstFound = false;
            foreach (var plugMlfb in possPlugMlfbs)
            {
                var validCableTypesPerPlug = _configuratorCore.GroupService.GetGroupNames(plugMlfb).Where(allCableTypes.Contains).ToList();
                if (validCableTypesPerPlug.Any())
                {
                    if (!firstFound)
                    {
                        validCableTypes.AddRange(validCableTypesPerPlug);
                        firstFound = true;
                    }
                    else
                    {
                        // With blocked plugs, a cable type must suit every plug, so the lists are
                        // intersected. For example, {G1,G2} and {G2,G3} give {G2}. Plugs without
                        // any cable type are skipped rather than emptying the result.
                        validCableTypes = new List<string>(validCableTypes.Intersect(validCableTypesPerPlug));
                    }
                }
            }

            if (!validCableTypes.Any())
            {
                _allUsableCables = null;
            }
            else
            {
                FillAllUsableCables(validCableTypes.ToArray(), IsAssembleCablesAllowed());
            }
        }
    }

    /// <summary>
    /// Inits the by new cable.
    /// </summary>
    private void InitByNewCable()
    {
        // Passing null is harmless here because the blocked flags are only set through the edit
        // constructor. An empty plug list returns early and leaves _allUsableCables unchanged.
        var possPlugMlfbs = GetPossiblePlugMlfbs(null, null).ToList();
        if (!possPlugMlfbs.Any())
        {
            return;
        }

        // get all valid types
        var allCableTypes = GetAllCableTypes().ToList();

        var validCableTypes = new List<string>();

        var firstFound = false;
        foreach (var plugMlfb in possPlugMlfbs)
        {
            var validCableTypesPerPlug = _configuratorCore.GroupService.GetGroupNames(plugMlfb).Where(allCableTypes.Contains).ToList();
            if (validCableTypesPerPlug.Any())
            {
                if (!firstFound)
                {
                    validCableTypes.AddRange(validCableTypesPerPlug);
                    firstFound = true;
                }
                else
                {
                    // Unlike InitByExistingCable, the types are united, so {G1,G2} and {G2,G3}
                    // give {G1,G2,G3}.
                    validCableTypes = new List<string>(validCableTypes.Union(validCableTypesPerPlug));
                }
            }
        }

        if (!validCableTypes.Any())
        {
            _allUsableCables = null;
        }
        else
        {
            FillAllUsableCables(validCableTypes.ToArray(), IsAssembleCablesAllowed());
        }
    }

    /// <summary>
    /// This is the entry point after construction. If the first pass yields nothing, the mode is
    /// toggled (which refreshes once through the setter) and the init runs again. The second result
    /// is kept even when it is also empty.
    /// </summary>
    public void InitCableManger()
    {
        InitCableManagerInternal();
        if (!AreAnyPossibleCables)
        {
            UseAssembleCable = !UseAssembleCable;
            InitCableManagerInternal();
        }
    }

    private void InitCableManagerInternal()
    {
        if (null != ExistingCable)
        {
            InitByExistingCable();
        }
        else
        {
            InitByNewCable();
        }

        // Passing ExistingCable makes the selection prefer the current cable, unlike the refresh
        // triggered by the UseAssembleCable setter.
        RefreshCables(ExistingCable);
    }



    /// <summary>
    ///     Determines whether [is assemble cables allowed].
    /// </summary>
    /// <returns></returns>
    private bool IsAssembleCablesAllowed()
    {
        // As a side effect, it sets CanUserChangeAssembly to false and, in most of the rejecting
        // cases, also UseAssembleCable to false. Because it runs while FillAllUsableCables'
        // arguments are evaluated, that setter refreshes against the old _allUsableCables.
        if (_leftPort.Connector is null && _rightPort.Connector is null)
        {
            // we have no connectors and therefore can use assambleCables
            return true;
        }

        // This rejects the case where exactly one side is a Connector, without changing
        // UseAssembleCable.
        if (_leftPort.Connector is Connector && !(_rightPort.Connector is Connector) || !(_leftPort.Connector is Connector) && _rightPort.Connector is Connector)
        {
            // we can't have assambleCables
            CanUserChangeAssembly = false;
            return false;
        }

        if (_leftPort.Connector != null)
        {
            var leftNeighbors = NetworkHelper.GetNeighborConnectors(_configuratorCore.SolutionGraph, _leftPort.Connector).ToList();
            // The left connector must have exactly one neighbour, and that neighbour must be the
            // right connector, meaning the two are joined only to each other.
            if (leftNeighbors.Count != 1 || !leftNeighbors.Select(connector => connector.Item1).Contains(_rightPort.Connector))
            {
                // we can't have assambleCables
                CanUserChangeAssembly = false;
                UseAssembleCable = false;
                return false;
            }
        }

        if (_rightPort.Connector != null)
        {
            var rightNeighbors = NetworkHelper.GetNeighborConnectors(_configuratorCore.SolutionGraph, _rightPort.Connector).ToList();
            // Unlike the left check, no neighbours at all is accepted here.
            if (rightNeighbors.Any() && (1 != rightNeighbors.Count || !rightNeighbors.Select(connector => connector.Item1).Contains(_leftPort.Connector)))
            {
                // we can't have assambleCables
                CanUserChangeAssembly = false;
                UseAssembleCable = false;
                return false;
            }
        }
        // Ports that already have connectors allow preassembled cables only while an existing
        // cable is being edited.
        if ((_leftPort.Connector != null || _rightPort.Connector != null)&& ExistingCable==null)
        {
            CanUserChangeAssembly = false;
            UseAssembleCable = false;
            return false;

        }

        return true;
    }

    /// <summary>
    /// Refreshes the cable.
    /// </summary>
    /// <param name="cable">The cable.</param>
    /// <param name="proposalLength">Length of the proposal.</param>
    private void RefreshCable(Cable cable, double? proposalLength = null)
    {
        // In loose mode, only the cable's Length is copied, which is 20 for entries from
        // FillAllUsableCables. A null cable leaves CableLength unchanged.
        if (!UseAssembleCable)
        {
            if (null != cable)
            {
                CableLength = cable.Length;
            }

            return;
        }

        if (null == cable)
        {
            return;
        }

        // Collects the Length property of every usable variant that shares the base Mlfb. Variants
        // without a Length are skipped.
        var cablenLengths = new List<double>();
        var selectebasisMlfb = GetCableBaseMlfb(cable.Mlfb);
        foreach (var cableCombi in _allUsableCables)
        {
            var currentBasisMlfb = GetCableBaseMlfb(cableCombi.Mlfb);

            if (selectebasisMlfb == currentBasisMlfb)
            {
                var cableLength = _configuratorCore.ProductService.GetArticlePropertyValue(cableCombi.Mlfb, "Length");
                var lengthAsDouble = cableLength.AsDouble();
                if (!cableLength.IsNull)
                {
                    cablenLengths.Add(lengthAsDouble);
                }
            }
        }

        PossibleCableLengths = cablenLengths;
        // For example, with lengths [2,5,10], a proposal of 5 gives 5, no proposal gives 2, and a
        // proposal of 7 matches nothing, so FirstOrDefault gives 0.
        CableLength = proposalLength == null ? PossibleCableLengths.FirstOrDefault() : PossibleCableLengths.FirstOrDefault(length => length == proposalLength);
    }

    /// <summary>
    /// Refreshes the cables.
    /// </summary>
    /// <param name="existingCable">The existing cable.</param>
    private void RefreshCables(Cable existingCable = null)
    {
        // With nothing usable, it reports a missing plug and cable combination and clears the list
        // and selection, which also raises CableChanged.
        if (null == _allUsableCables || !_allUsableCables.Any())
        {
            InfoTextId = "PortManagerView.NoPlugCableCombi";
            PossibleCables = null;
            SelectedCable = null;
            return;
        }

        var possibleMlfbs = new List<Cable>();

        var possibleMlfbsString = new List<string>();

        foreach (var mlfb in _allUsableCables)
        {
            var isAssambledCable = _configuratorCore.ProductService.
                           GetArticlePropertyValue(mlfb.Mlfb, "Preassambled").
                           AsBool();

            // Only entries whose Preassambled flag matches the current mode pass.
            if (isAssambledCable && UseAssembleCable)
            {
                // cable basis mlfb to sort out cable with equal basis
                var basisMlfb = GetCableBaseMlfb(mlfb.Mlfb);

                // Preassembled variants of one base Mlfb appear once, as the first one found.
                // Their lengths are offered separately through PossibleCableLengths.
                if (!possibleMlfbsString.Contains(basisMlfb))
                {
                    possibleMlfbsString.Add(basisMlfb);
                    possibleMlfbs.Add(mlfb);
                }
            }
            else if (!isAssambledCable && !UseAssembleCable)
            {
                possibleMlfbs.Add(mlfb);
            }
        }

        if (!possibleMlfbs.Any())
        {
            InfoTextId = UseAssembleCable ? "PortManagerView.NoAssembleCable" : "PortManagerView.NoPlugCableCombi";
            PossibleCables = null;
            SelectedCable = null;
            return;
        }

        InfoTextId = null;

        // With expert advice, the list is cleared while InfoTextId stays null, so no "no cable"
        // text is shown.
        if (AreCablesOnExpertAdvice())
        {
            PossibleCables = null;
            SelectedCable = null;
            return;
        }

        if (UseAssembleCable)
        {
            possibleMlfbs = FilterCables(possibleMlfbs).ToList();
        }

        if (!UseAssembleCable)
        {
            // The Where is deferred, so IsCablePossible runs again each time PossibleCables is
            // enumerated, for example by AreAnyPossibleCables and FirstOrDefault.
            PossibleCables = possibleMlfbs.Where(IsCablePossible);
        }
        else
        {
            PossibleCables = possibleMlfbs;
        }
        if (UseAssembleCable)
        {
            if (null == existingCable)
            {
                // Without an existing cable, the first remaining entry is chosen.
                SelectedCable = PossibleCables.FirstOrDefault();
            }
            else
            {
                var existingbasisMlfb = GetCableBaseMlfb(existingCable.Mlfb);
                var cable = PossibleCables.Where(possibleCable => existingbasisMlfb == GetCableBaseMlfb(possibleCable.Mlfb)).FirstOrDefault();

                // Falls back to the first entry. If FilterCables removed everything, the selection
                // stays null.
                SelectedCable = cable ?? PossibleCables.FirstOrDefault();
            }

            // The Length of the existing cable (when editing) or of the selection is passed as the
            // proposal. This overrides the CableLength that the SelectedCable setter just set from
            // the first variant.
            if (existingCable != null || SelectedCable != null)
            {
                var cableLength = _configuratorCore.ProductService.GetArticlePropertyValue(null == existingCable ? SelectedCable.Mlfb : existingCable.Mlfb, "Length");

                var lengthAsDouble = cableLength.AsDouble();
                if (cableLength.IsNull)
                {
                    RefreshCable(SelectedCable);
                }
                else
                {
                    RefreshCable(SelectedCable, lengthAsDouble);
                }
            }
            else
            {
                RefreshCable(SelectedCable);
            }
        }
        else
        {
            // Loose mode prefers the entry with the existing Mlfb, then the first entry.
            // CableLength comes from the existing cable, else from the selection, else 20.
            var cable = PossibleCables.FirstOrDefault(cable => null != existingCable && cable.Mlfb == existingCable.Mlfb);
            SelectedCable = cable ?? PossibleCables.FirstOrDefault();

            if (null != existingCable)
            {
                CableLength = existingCable.Length;
            }
            else
            {
                CableLength = null != SelectedCable ? SelectedCable.Length : 20;
            }
        }
    }
    /// <summary>
    /// Both port filters are applied in sequence, left first, each produced for its own port.
    /// </summary>
    private IEnumerable<Cable> FilterCables(IEnumerable<Cable> cablesToFilter)
    {
        var leftPortFilter = _portFilterFactory.ProduceFilter(_leftPort, _configuratorCore.SolutionGraph, _configuratorCore.ProductService);
        var rightPortFilter = _portFilterFactory.ProduceFilter(_rightPort, _configuratorCore.SolutionGraph, _configuratorCore.ProductService);
        var filteredCables = leftPortFilter.FilterCables(cablesToFilter, _leftPort);
        return rightPortFilter.FilterCables(filteredCables, _rightPort);
    }
    
    /// <summary>
    ///     Determines whether [is cable possible] [the specified cable].
    /// </summary>
    /// <param name="cable">The cable.</param>
    /// <returns></returns>
    private bool IsCablePossible(Cable cable)
    {
        // A loose plug is allowed on a side only when that port's connector is a Connector. A
        // cable with no possible plug on either side is rejected.
        var leftLooseAllowed = _leftPort.Connector is Connector;

        var leftPlugParent = _configuratorCore.SolutionGraph.GetParent<Article>((IIdentifiable<string>)_leftPort.Source);

        var possLeftPlugs = PortManagerHelper.GetPossiblePlugs(_configuratorCore.ProductService,
                                                               _configuratorCore.SolutionGraph,
                                                               _configuratorCore.GroupService,
                                                               leftPlugParent,
                                                               cable.Mlfb,
                                                               _leftPort,
                                                               leftLooseAllowed);



        if (!possLeftPlugs.Any())
        {
            return false;
        }

        var rightLooseAllowed = _rightPort.Connector is Connector;

        var rightPlugParent = _configuratorCore.SolutionGraph.GetParent<Article>((IIdentifiable<string>)_rightPort.Source);

        var possRightPlugs = PortManagerHelper.GetPossiblePlugs(_configuratorCore.ProductService,
                                                                _configuratorCore.SolutionGraph,
                                                                _configuratorCore.GroupService,
                                                                rightPlugParent,
                                                                cable.Mlfb,
                                                                _rightPort,
                                                                rightLooseAllowed);

        if (!possRightPlugs.Any())
        {
            return false;
        }
        var leftMultimode = _configuratorCore.ProductService.GetPropertyValueById(leftPlugParent.Mlfb, "Multimode", false);
        var leftSingleMode = _configuratorCore.ProductService.GetPropertyValueById(leftPlugParent.Mlfb, "Singlemode", false);
        var rightMultimode = _configuratorCore.ProductService.GetPropertyValueById(rightPlugParent.Mlfb, "Multimode", false);
        var rightSingleMode = _configuratorCore.ProductService.GetPropertyValueById(rightPlugParent.Mlfb, "Singlemode", false);
        var leftMultimodeAsBool = leftMultimode.AsBool();        
        var leftSingleModeAsBool = leftSingleMode.AsBool();
        var rightMultimodeAsBool = rightMultimode.AsBool();
        var rightSingleModeAsBool= rightSingleMode.AsBool();

        // The fibre-mode check passes if either parent supports both modes or neither declares a
        // mode, and otherwise needs a shared mode. For example, left Singlemode with right
        // Multimode fails, and left Singlemode with right undeclared also fails.
        if((leftSingleModeAsBool && leftMultimodeAsBool)||(rightSingleModeAsBool && rightMultimodeAsBool))
        {
            return true;
        }
        if(!leftSingleModeAsBool&& !leftMultimodeAsBool && !rightSingleModeAsBool&& !rightMultimodeAsBool)
        {
            return true;
        }
       
        return (leftSingleModeAsBool && rightSingleModeAsBool)
            ||(leftMultimodeAsBool && rightMultimodeAsBool);

    }

    /// <summary>
    ///     Updates the cable changed.
    /// </summary>
    private void UpdateCableChanged()
    {
        // Passes the field rather than the property, with the same value.
        CableChanged?.Invoke(_useAssembleCable, SelectedCable);
    }

    #endregion Private Methods
}
