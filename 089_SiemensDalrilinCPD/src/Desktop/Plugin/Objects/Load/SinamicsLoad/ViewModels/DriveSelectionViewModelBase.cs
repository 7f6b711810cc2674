/*
 * An abstract view model that lets the user pick a drive from grouped table entries and writes the
 * choice into the ElectricalLoad model: type, series name, rated power, phase connection, phase
 * and line-side current. The table entries are fetched asynchronously through
 * WildcardSelectionHelper, and the results are applied on the Dispatcher. Each user edit updates
 * the load model and then calls OnVfdChanged, which runs the subclass's Save through the plugin
 * command factory, refreshes bindings and raises VfdChanged. Follow-on setter calls made inside an
 * m_SavingDisabler scope are meant to skip that save, so a single user action leads to one save at
 * its end.
 */
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Disposable;
using Siemens.Dalrilin.CPD.Common.Helpers;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Ui.Helpers;
using Siemens.Dalrilin.CPD.Common.Validation;
using Siemens.Dalrilin.CPD.Product.Objects.Load.SinamicsLoad;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.Runtime.CompilerServices;
using Cyravex.Plugin;
using Cyravex.Shared.Units;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.SinamicsLoad.ViewModels;

public abstract class DriveSelectionViewModelBase : ValidatableViewModelBase
{
	protected readonly Debouncer m_Debouncer = new Debouncer();

	protected readonly Disabler m_SavingDisabler = new Disabler();

	protected readonly IPluginCommandFactory m_PluginCommandFactory;

	protected readonly ISinamicsLoadHelper m_SinamicsLoadHelper;

	protected readonly SemaphoreSlim m_SemaphoreSlim = new SemaphoreSlim(1, 1);

	/// <summary>
	/// Set to true by subclasses before a background load starts, and cleared when the load ends.
	/// </summary>
	protected bool m_IsLoadingTableEntries;

	protected GroupedSinamicsTableEntry? m_SelectedSinamicsTableEntry;

	private SinamicsTableEntry? m_SelectedSpecificEntry;

	protected IReadOnlyList<GroupedSinamicsTableEntry> m_SinamicsTableEntries;

	private string? m_DeratedLineSideCurrentHint;

	private readonly ICpdElectricalLoad m_ElectricalLoad;

	private readonly InfeedIecModel m_Infeed;

	private readonly ITextProvider m_TextProvider;

	public CultureInfo CurrentCulture { get; }

	public ApplicationDispatcher Dispatcher { get; }

	/// <summary>
	/// True only after loading has finished and at least one grouped entry is available.
	/// </summary>
	public bool FittingEntryFound => !IsLoadingTableEntries && SinamicsTableEntries.Any();

	public bool IsLoadingTableEntries
	{
		get
		{
			return m_IsLoadingTableEntries;
		}
		set
		{
			SetAndNotify(ref m_IsLoadingTableEntries, value, "IsLoadingTableEntries");
			OnPropertyChanged("FittingEntryFound");
		}
	}

	public IParamterizedCpdPluginCommand SaveCommand { get; }

	[OneOf("SinamicsTableEntries", "SelectValueRequest")]
	public GroupedSinamicsTableEntry? SelectedSinamicsTableEntry
	{
		get
		{
			return m_SelectedSinamicsTableEntry;
		}
		set
		{
			SetSelectedSinamicsTableEntry(value, supressOnVfdChanged: false);
			OnPropertyChanged("AvailablePowers");
			OnPropertyChanged("AvailablePhaseConnections");
			OnPropertyChanged("CalculatedRatedCurrentVFD");
		}
	}

	public static IEnumerable<Phase> AvailablePhases { get; } = new Phase[3]
	{
		Phase.L1,
		Phase.L2,
		Phase.L3
	};

	public SinamicsTableEntry? SelectedSpecificEntry
	{
		get
		{
			return m_SelectedSpecificEntry;
		}
		set
		{
			if (SetAndNotify(ref m_SelectedSpecificEntry, value, "SelectedSpecificEntry"))
			{
				// The derated hint is recomputed only when the selection really changes, and
				// becomes null when the entry is cleared.
				DeratedLineSideCurrentHint = value?.GetDeratedHint(m_TextProvider);
			}
		}
	}

	public IReadOnlyList<GroupedSinamicsTableEntry> SinamicsTableEntries
	{
		get
		{
			return m_SinamicsTableEntries;
		}
		set
		{
			SetAndNotify(ref m_SinamicsTableEntries, value, "SinamicsTableEntries");
		}
	}

	public SinamicsWildcardSelectionHelper WildcardSelectionHelper { get; }

	public ElectricalLoadIecModel ElectricalLoad { get; }

	public IEnumerable<double>? AvailablePowers => SelectedSinamicsTableEntry?.Powers;

	[OneOf("AvailablePowers", "SelectValueRequest")]
	public double RatedPowerVFD
	{
		get
		{
			return ElectricalLoad.Power.GetDouble(Unit.KiloWatt);
		}
		set
		{
			// Returning early when the value is unchanged keeps a binding that writes back the
			// same power from causing another save.
			double ratedPowerVFD = RatedPowerVFD;
			if (value.Equals(ratedPowerVFD))
			{
				return;
			}
			// Ordering by the bool puts entries whose phase connection matches the current
			// one first, since false sorts before true.
			SelectedSpecificEntry = SelectedSinamicsTableEntry?.Entries.OrderBy((SinamicsTableEntry x) => x.PhaseConnection != SelectedPhaseConnection).FirstOrDefault((SinamicsTableEntry x) => x.Power.Equals(value));
			using (m_SavingDisabler.DisableScope())
			{
				// The current is set inside a disable scope, so its own OnVfdChanged does not save
				// before the power is written; the save comes once at the end.
				LineSideCurrentVFD = SelectedSpecificEntry?.Current ?? 0.0;
			}
			ElectricalLoad.Power = value.As(Unit.KiloWatt);
			OnPropertyChanged("RatedPowerVFD");
			OnPropertyChanged("SelectedPhaseConnection");
			OnVfdChanged();
		}
	}

	/// <summary>
	/// Lists the distinct phase connections, in ascending order, that exist for the current rated
	/// power in the selected group; it is empty when no group is selected.
	/// </summary>
	public IEnumerable<int>? AvailablePhaseConnections => SelectedSinamicsTableEntry?.Entries.Where((SinamicsTableEntry x) => x.Power.Equals(RatedPowerVFD)).OrderBy((SinamicsTableEntry x) => x.PhaseConnection)
		.Select((SinamicsTableEntry x) => x.PhaseConnection).Distinct() ?? Enumerable.Empty<int>();

	[OneOf("AvailablePhaseConnections", "SelectValueRequest")]
	public int SelectedPhaseConnection
	{
		get
		{
			// Derived from the load's Pole: None gives 0, a single-phase pole gives 1, and any
			// other pole gives 3.
			if (ElectricalLoad.Pole != Poles.None)
			{
				if (!ElectricalLoad.Pole.IsSinglePhaseLoad())
				{
					return 3;
				}
				return 1;
			}
			return 0;
		}
		set
		{
			int selectedPhaseConnection = SelectedPhaseConnection;
			if (value == selectedPhaseConnection)
			{
				return;
			}
			// Looks for an entry that matches both the new connection and the current rated power;
			// when there is none, the current below falls back to 0.
			SelectedSpecificEntry = SelectedSinamicsTableEntry?.Entries?.FirstOrDefault((SinamicsTableEntry x) => x.PhaseConnection == value && x.Power.Equals(RatedPowerVFD));
			using (m_SavingDisabler.DisableScope())
			{
				LineSideCurrentVFD = SelectedSpecificEntry?.Current ?? 0.0;
			}
			ElectricalLoad.Pole = value switch
			{
				1 => Poles.One, 
				2 => Poles.Two, 
				3 => Poles.Three, 
				_ => Poles.None, 
			};
			// After the pole count changes, the phase is reassigned to the infeed's least used
			// phase for this load.
			ElectricalLoad.Phase = LoadHelpers.GetLeastUsedPhase(m_Infeed, ElectricalLoad);
			OnPropertyChanged("SelectedPhaseConnection");
			OnPropertyChanged("SelectedPhaseConnection");
			OnPropertyChanged("IsSinglePhase");
			OnPropertyChanged("SelectedPhase");
			OnVfdChanged();
		}
	}

	public bool IsSinglePhase => SelectedPhaseConnection == 1;

	public Phase SelectedPhase
	{
		get
		{
			return ElectricalLoad.Phase;
		}
		set
		{
			ElectricalLoad.Phase = value;
			OnPropertyChanged("SelectedPhase");
			OnVfdChanged();
		}
	}

	[CustomValidation(typeof(VfdSelectionViewModelsValidator), "ValidateLineSideCurrent")]
	public double LineSideCurrentVFD
	{
		get
		{
			return ElectricalLoad.Current.GetDouble(Unit.Ampere);
		}
		set
		{
			double lineSideCurrentVFD = LineSideCurrentVFD;
			if (!value.Equals(lineSideCurrentVFD))
			{
				ElectricalLoad.Current = value.As(Unit.Ampere);
				// The stored rated VFD current is 1.25 times the line-side current, so 10 A gives
				// 12.5 A.
				ElectricalLoad.SinamicsLoad.CalcRatedCurrentOfVfd = ElectricalLoad.Current.GetDouble(Unit.Ampere) * 1.25;
				OnPropertyChanged("LineSideCurrentVFD");
				OnVfdChanged();
			}
		}
	}

	public string? DeratedLineSideCurrentHint
	{
		get
		{
			return m_DeratedLineSideCurrentHint;
		}
		set
		{
			SetAndNotify(ref m_DeratedLineSideCurrentHint, value, "DeratedLineSideCurrentHint");
		}
	}

	/// <summary>
	/// Shows the stored 1.25× value after passing it through MathExtensions.RoundUp with 2
	/// decimals.
	/// </summary>
	public double CalculatedRatedCurrentVFD => MathExtensions.RoundUp(ElectricalLoad.SinamicsLoad.CalcRatedCurrentOfVfd, 2);

	public event EventHandler? VfdChanged;

	protected DriveSelectionViewModelBase(ISinamicsLoadHelper sinamicsLoadHelper, IPluginCommandFactory pluginCommandFactory, CultureInfo culture, ElectricalLoadIecModel electricalLoad, InfeedIecModel infeed, IParamterizedCpdPluginCommand saveCommand, SinamicsWildcardSelectionHelper wildcardSelectionHelper, ITextProvider textProvider, ApplicationDispatcher dispatcher)
	{
		m_SinamicsLoadHelper = sinamicsLoadHelper;
		CurrentCulture = culture;
		m_PluginCommandFactory = pluginCommandFactory;
		ElectricalLoad = electricalLoad;
		m_ElectricalLoad = electricalLoad;
		m_Infeed = infeed;
		SaveCommand = saveCommand;
		WildcardSelectionHelper = wildcardSelectionHelper;
		m_TextProvider = textProvider;
		Dispatcher = dispatcher;
	}

	public abstract void Save(IGraph graph);

	protected virtual void OnVfdChanged(bool ignoreSavingDisabler = false)
	{
		// Passing ignoreSavingDisabler as true forces the save and notifications even while a
		// disable scope is open.
		if (!m_SavingDisabler.IsDisabled || ignoreSavingDisabler)
		{
			m_PluginCommandFactory.Execute(Save, "FrequencyConverterSelected");
			this.Refresh();
			this.VfdChanged?.Invoke(this, EventArgs.Empty);
		}
	}

	protected override void Dispose(bool disposing)
	{
		base.Dispose(disposing);
		if (disposing)
		{
			m_Debouncer?.Dispose();
			m_SemaphoreSlim?.Dispose();
			// Clearing the event drops its subscribers, so the disposed view model no longer holds
			// them.
			this.VfdChanged = null;
		}
	}

	/// <summary>
	/// Finds the group whose Wildcard equals the SinamicsType already stored on the load, so a
	/// saved selection is shown again when the view is reopened.
	/// </summary>
	protected async Task LoadTableEntries()
	{
		try
		{
			IReadOnlyList<GroupedSinamicsTableEntry> tableEntries = await WildcardSelectionHelper.GetTableEntriesAsync(m_ElectricalLoad.OrderNumber, m_Infeed.InfeedSettings);
			GroupedSinamicsTableEntry? selectedTableEntry = tableEntries?.FirstOrDefault((GroupedSinamicsTableEntry s) => (string)s.Wildcard == m_ElectricalLoad.SinamicsLoad.SinamicsType);
			Dispatcher.Invoke(delegate
			{
				SinamicsTableEntries = tableEntries;
				// Writes the backing field instead of the property, so loading does not reset
				// power, phase or current and does not trigger a save.
				m_SelectedSinamicsTableEntry = selectedTableEntry;
				SelectedSpecificEntry = selectedTableEntry?.Entries.FirstOrDefault();
				OnPropertyChanged("SelectedSinamicsTableEntry");
				OnPropertyChanged("AvailablePowers");
				OnPropertyChanged("AvailablePhaseConnections");
				IsLoadingTableEntries = false;
				OnPropertyChanged("FittingEntryFound");
				ValidateErrors();
			});
		}
		finally
		{
			// Runs even when GetTableEntriesAsync throws, so the loading flag is cleared; the
			// exception still propagates out of the task.
			IsLoadingTableEntries = false;
		}
	}

	/// <summary>
	/// With supressOnVfdChanged set to true, the caller gets the model updates without the save and
	/// notifications.
	/// </summary>
	protected virtual void SetSelectedSinamicsTableEntry(GroupedSinamicsTableEntry? value, bool supressOnVfdChanged)
	{
		if (!SetAndNotify(ref m_SelectedSinamicsTableEntry, value, "SelectedSinamicsTableEntry"))
		{
			return;
		}
		using (m_SavingDisabler.DisableScope())
		{
			// The specific entry is set first because every following line reads from it; a null
			// group sets every value below to 0 or null.
			SelectedSpecificEntry = ((value != null) ? value.Entries.FirstOrDefault() : null);
			RatedPowerVFD = SelectedSpecificEntry?.Power ?? 0.0;
			SelectedPhaseConnection = SelectedSpecificEntry?.PhaseConnection ?? 0;
			// The load takes the entry's derated current, while its plain Current is kept
			// separately as LineSideCurrentFromOcpd.
			LineSideCurrentVFD = SelectedSpecificEntry?.DeratedCurrent ?? 0.0;
			ElectricalLoad.SinamicsLoad.SinamicsType = (string?)value?.Wildcard;
			ElectricalLoad.SinamicsLoad.NameOfSeries = value?.SinamicsProduct;
			ElectricalLoad.SinamicsLoad.LineSideCurrentFromOcpd = SelectedSpecificEntry?.Current ?? 0.0;
		}
		if (!supressOnVfdChanged)
		{
			OnVfdChanged();
		}
	}
}
