/*
 * View model for the page that edits a load's cable characteristics outside the cabinet under the
 * IEC method. It exposes the outside ambient air temperature, installation method, cable type and
 * number of loaded circuits in a duct. Each of these reads and writes straight through to the load
 * model and its CableOutside properties, with no copy kept in the view model. Each setter raises
 * its own property change. The expander state is kept in session storage per device rather than in
 * a field. Saving is delegated to the action passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Cyravex.Plugin;
using Cyravex.Plugin.Product.LoadFeeder;
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.CPD.Common.Attributes;
using Siemens.Dalrilin.CPD.Common.LoadFeederConfig;
using Siemens.Dalrilin.CPD.Common.Models;
using Siemens.Dalrilin.CPD.Common.Validation;
using Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Load.ElectricalLoadBase;
using Siemens.Dalrilin.CPD.Product.Objects.Load.ViewModels;

namespace Siemens.Dalrilin.CPD.Product.Objects.Load.ElectricalLoadIEC.ViewModels;

public class CableCharacteristicsOutsideIecViewModel : ConfigPageViewModel
{
	private readonly Action m_SaveAction;

	private readonly IReadOnlyDevice m_LoadDevice;

	/// <summary>
	/// Text id of the page title; the setter raises TitleTextId through SetAndNotify.
	/// </summary>
	private string m_TitleTextId = "CableCharacteristicsOutside";

	public ElectricalLoadIecModel ElectricalLoad { get; }

	public IecCablePropertiesModel CableProperties { get; }

	public string TitleTextId
	{
		get
		{
			return m_TitleTextId;
		}
		set
		{
			SetAndNotify(ref m_TitleTextId, value, "TitleTextId");
		}
	}

	public bool ExpandCableCharacteristics
	{
		get
		{
			// Read from session storage keyed by the load device, defaulting to collapsed when no
			// value is stored; the setter writes back to the same key.
			return GetBooleanSessionKey(Constants.ExpandCableCharacteristics, defaultValue: false, m_LoadDevice);
		}
		set
		{
			SetBooleanSessionKey(Constants.ExpandCableCharacteristics, value, m_LoadDevice);
		}
	}

	/// <summary>
	/// The temperature bounds come from IecConstants and are static, so they are the same for every
	/// instance.
	/// </summary>
	public static int MinimumTemperature => IecConstants.MinimumAmbientAirTemperatureOutside;

	public static int MaximumTemperature => IecConstants.MaximumAmbientAirTemperatureOutside;

	[ShouldTriggerSave]
	public virtual int SelectedTemperature
	{
		get
		{
			// The model stores a ValueWithUnit; the getter converts it to an integer in degrees
			// Celsius.
			return ElectricalLoad.AirTemperatureOutsideCabinet.GetInt(Unit.DegreeCentiGrade);
		}
		set
		{
			// Each set replaces the model's value with a new Celsius value before notifying.
			ElectricalLoad.AirTemperatureOutsideCabinet = ValueWithUnit.Create(value, Unit.DegreeCentiGrade);
			OnPropertyChanged("SelectedTemperature");
		}
	}

	public IEnumerable<IecInstallationMethod> InstallationMethods { get; } = EnumUtility.GetValuesFromEnum<IecInstallationMethod>();


	[ShouldTriggerSave]
	[OneOf("InstallationMethods", "SelectValueRequest")]
	public IecInstallationMethod SelectedInstallationMethod
	{
		get
		{
			return CableProperties.IecInstallationMethod;
		}
		set
		{
			CableProperties.IecInstallationMethod = value;
			OnPropertyChanged("SelectedInstallationMethod");
		}
	}

	public IEnumerable<CableTypeSelectionIec> CableTypeSelections { get; } = IecConstants.GetSupportedCableTypes();


	[ShouldTriggerSave]
	[OneOf("CableTypeSelections", "SelectValueRequest")]
	public CableTypeSelectionIec SelectedCableType
	{
		get
		{
			// The model holds no single cable type value, so each get builds a new pair from the
			// current conductor material and isolation.
			return new CableTypeSelectionIec(CableProperties.ConductorMaterial, CableProperties.Isolation);
		}
		set
		{
			// The setter splits the selection back into its two model fields.
			CableProperties.ConductorMaterial = value.ConductorMaterial;
			CableProperties.Isolation = value.Isolation;
			OnPropertyChanged("SelectedCableType");
		}
	}

	/// <summary>
	/// The choices are the integer values of the NumbersOfLoadedCircuitsInCableDuct enum,
	/// recomputed on each access.
	/// </summary>
	public static IEnumerable<int> NumbersOfCableInDucts => EnumUtility.GetIntValuesFromEnum<NumbersOfLoadedCircuitsInCableDuct>();

	[ShouldTriggerSave]
	[OneOf("NumbersOfCableInDucts", "SelectValueRequest")]
	public int SelectedNoOfLoadsInDuct
	{
		get
		{
			return CableProperties.NoOfLoadsInDuct;
		}
		set
		{
			CableProperties.NoOfLoadsInDuct = value;
			OnPropertyChanged("SelectedNoOfLoadsInDuct");
		}
	}

	/// <summary>
	/// The culture and session storage for the base come from args; a null args or services passes
	/// null to the base through the null-conditional chain.
	/// </summary>
	public CableCharacteristicsOutsideIecViewModel(ElectricalLoadIecViewModelArgs args, Action saveAction)
		: base(args?.Services?.Backend.CultureProvider.GetCurrentCulture(), args?.Services?.Backend.SessionStorage)
	{
		ElectricalLoad = args?.ElectricalLoad;
		CableProperties = args?.ElectricalLoad?.CableOutside;
		m_SaveAction = saveAction;
		m_LoadDevice = args?.LoadDevice;
		// Runs after every field is assigned, since the properties read ElectricalLoad and
		// CableProperties.
		Initialize();
		ValidateErrors();
	}

	public override void Save()
	{
		m_SaveAction();
	}
}
