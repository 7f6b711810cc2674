/*
 * Carries the DC-link settings of a multi-axis group onto each axis during migration and aligns
 * later axes with the first. The constructor reads the DC-link properties once into a
 * MultiAxisDcLinkRelevantData snapshot. Every Update call writes supply system, voltages,
 * fluctuation, certificates, line module and ambient values from that snapshot into the axis. The
 * first axis passed in is remembered, and each later axis also receives a set of portfolio
 * properties copied from it. Axes must go through Update in order, since the first call decides
 * which axis is the source for all the others.
 */
using Desktop.Axis.PlugIn.Types.PortfolioDefaults;
using Desktop.Common.Infrastructure.Commons.SerializationHelper;
using Shared.Common.DomainModel.Commons.Enums;
using AmbientConditions = Shared.Common.DomainModel.Commons.AmbientConditions;
using Siemens.Sizer.Significance;
using Cyravex.Plugin;

#pragma warning disable CA1515

namespace Desktop.Common.Infrastructure.ProjectMigration.MultiAxisRestructureMigration;

internal sealed class PortfolioDataUpdater
{
	/// <summary>
	/// Filled once in the constructor and never replaced afterwards, so every axis receives values
	/// from the same DC-link snapshot.
	/// </summary>
	private readonly MultiAxisDcLinkRelevantData _multiAxisDcLinkRelevantData;

    /// <summary>
    /// The first axis that was passed to <see cref="Update"/>
    /// </summary>
	private IExtensibleGroup? _firstAxis;
	/// <summary>
	/// Stays null until the first Update call; afterwards it is a read-only view of the axis that
	/// later copies draw from.
	/// </summary>
	public IReadOnlyExtensibleGroup? GetFirstAxis => _firstAxis;


    /// <summary>
    /// Reads the DC-link properties eagerly, so changes made to the DC link after construction do
    /// not reach the axes.
    /// </summary>
    public PortfolioDataUpdater(IExtensibleGroup dcLink)
    {
        _multiAxisDcLinkRelevantData = GetDcLinkRelevantData(dcLink);
    }

	public void Update(IExtensibleGroup axis)
	{
		UpdateDcLinkRelevantData(axis);
		// Apart from the DC-link values just written, the first axis keeps its own portfolio
		// values; only later axes are aligned to it.
		if (_firstAxis == null)
		{
			_firstAxis = axis; 
		}
		else
		{
			CopyMultiAxisRelevantPortfolio(axis); // Copies only MultiAxis data from the first axis in the new axis. Needs to be the last with Update() because DCLink Data will be overwritten
		}
	}

	//--------------------------------------------------------------------------------------------
	private static MultiAxisDcLinkRelevantData GetDcLinkRelevantData(IReadOnlyPropertyContainer dcLink)
	{
		// Missing entries fall back as follows: supply system and certificates to their enum
		// default, fluctuation to false, drive type to MultiAxis and line module to Irrelevant.
		// The three doubles are kept as restored and may be null.
		MultiAxisDcLinkRelevantData data = new()
		{
			SupplySystem = SerializationHelperCommons.RestoreEnum<StandardSupplySystem>(dcLink, "DCLinkSupplySystem") ?? default,
			DcLinkVoltage = SerializationHelperCommons.RestoreDouble(dcLink, "DCLinkVoltageFromConverter"),
			MinSupplyVoltage = SerializationHelperCommons.RestoreDouble(dcLink, "DCLinkLineVoltage"),            
            CalculatedMinUndervoltage = SerializationHelperCommons.RestoreDouble(dcLink, "DCLinkCalculatedMinUndervoltage"),
			ShortTermFluctoationEnabled = SerializationHelperCommons.RestoreBool(dcLink, "DCLinkFluctuationEnabled") ?? false,
			AxisDriveType = SerializationHelperCommons.RestoreEnum<AxisDriveType>(dcLink, "DCLinkType") ?? AxisDriveType.MultiAxis,
            ProductCertificates = SerializationHelperCommons.RestoreEnum<ProductCertificates>(dcLink, "DCLinkCertificates") ?? default,
			AmbientConditions = GetAmbientConditions(dcLink),
			LineModule = SerializationHelperCommons.RestoreEnum<LineModule>(dcLink, "DCLinkLineModuleType") ?? LineModule.Irrelevant
		};
		return data;
	}

    private static AmbientConditions GetAmbientConditions(IReadOnlyPropertyContainer dcLink)
    {
		// A missing altitude or ambient temperature becomes 0, and coolant temperature is always
		// set to 0.0.
		return new AmbientConditions(installationAltitude: SerializationHelperCommons.RestoreInt(dcLink, "DCLinkInstalllationAltitude") ?? 0, 
			                         ambientTemperature: SerializationHelperCommons.RestoreInt(dcLink, "DCLinkAmbientTemperature") ?? 0, 
			                         coolantTemperature: 0.0);
    }

	private void UpdateDcLinkRelevantData(IPropertyContainer axis)
	{
		// Derives voltage, phases and frequency from the name of the supply-system enum member.
		// Once the prefix is removed, the rest must split on '_' into at least three parts.
		string[] ss = _multiAxisDcLinkRelevantData.SupplySystem.ToString().Replace("StdSupplySystem__", string.Empty).Split('_');
		// Drops the last character of the first part; the remaining text must be accepted by
		// double.Parse.
		string voltage = ss[0].Remove(ss[0].Length - 1);
		// The second and third parts each lose their last two characters, and what remains must
		// parse as an int when stored below.
		string phases = ss[1].Remove(ss[1].Length - 2);
		string frequency = ss[2].Remove(ss[2].Length - 2);
		SZDouble supplyVoltage = new SZDouble(double.Parse(voltage), 3);
		// Requires the DC link to have a line voltage; a null value throws here, before anything
		// is stored on this axis.
		SZDouble standardSupplyVoltage = new SZDouble(_multiAxisDcLinkRelevantData.MinSupplyVoltage!.Value, 3);

		// The voltage parsed from the enum name becomes the standard supply voltage. The DC-link
		// line voltage becomes the permanently divergent supply voltage.
		SerializationHelperCommons.StoreSZDouble(axis, "StandardVoltageOfSupplySystem", supplyVoltage);
		SerializationHelperCommons.StoreInt(axis, "MainsPhases", int.Parse(phases));
		SerializationHelperCommons.StoreInt(axis, "MainsFrequency", int.Parse(frequency));
		SerializationHelperCommons.StoreSZDouble(axis, "PermanentlyDivergentSupplyVoltage", standardSupplyVoltage);
		SerializationHelperCommons.StoreBool(axis, "Fluctoations", _multiAxisDcLinkRelevantData.ShortTermFluctoationEnabled);
		SerializationHelperCommons.StoreEnum(axis, "ProductCertificates", _multiAxisDcLinkRelevantData.ProductCertificates);
		SerializationHelperCommons.StoreEnum(axis, "PortfolioLineModule", _multiAxisDcLinkRelevantData.LineModule);
		// Ambient values from the DC link replace the axis's own, including the 0 used when the DC
		// link had none.
		SerializationHelperCommons.StoreInt(axis, "FreqConvInstAlt", _multiAxisDcLinkRelevantData.AmbientConditions.InstallationAltitude);
		SerializationHelperCommons.StoreInt(axis, "FreqConvAmbTemp", _multiAxisDcLinkRelevantData.AmbientConditions.AmbientTemperature);
    }

	/// <summary>
	/// Copies the multi-axis relevant portfolio properties of the first axis to the target, using the given default values.
	/// </summary>
	/// <param name="target">Copy portfolio data to</param>
	private void CopyMultiAxisRelevantPortfolio(IPropertyContainer target)
	{
		// Each call passes a property key together with a fallback value of the matching type.
		_firstAxis!.CopyEnum<PortfolioInstallation>(target, "Installation", PortfolioInstallation.AnyForMigration);
		_firstAxis!.CopyEnum<PortfolioFcMounting>(target, "FcMounting", PortfolioFcMounting.Irrelevant);
		_firstAxis!.CopyEnum<AxisDriveType>(target, "AxisDriveType", AxisDriveType.MultiAxis);
		_firstAxis!.CopyEnum<LineModule>(target, "PortfolioLineModule", LineModule.Irrelevant);
		_firstAxis!.CopyEnum<AlmRegulationMode>(target, "AlmRegulationMode", AlmRegulationMode.Active);

		// The first axis already holds what its own Update wrote from the same DC-link snapshot,
		// so for these supply keys the target receives the DC-link values again.
		SZDouble standardVoltageDefaultValue = new SZDouble(400, 3);
		_firstAxis!.CopySZDouble(target, "StandardVoltageOfSupplySystem", standardVoltageDefaultValue);

		SZDouble divergentSupplyVoltageDefaultValue = new SZDouble(400, 3);
		_firstAxis!.CopySZDouble(target, "PermanentlyDivergentSupplyVoltage", divergentSupplyVoltageDefaultValue);

		int mainsPhasesDefaultValue = 3;
		_firstAxis!.CopyInt(target, "MainsPhases", mainsPhasesDefaultValue);

		int mainsFrequencyDefaultValue = 50;
		_firstAxis!.CopyInt(target, "MainsFrequency", mainsFrequencyDefaultValue);

		// The country preselection is copied without any fallback value.
		_firstAxis!.CopyString(target, "CountryPreselectionId");

		bool fluctionsDefaultValue = false;
		_firstAxis!.CopyBool(target, "Fluctoations", fluctionsDefaultValue);

		int fluctionsPercentDefaultValue = 15;
		_firstAxis!.CopyInt(target, "FluctionsPercent", fluctionsPercentDefaultValue);

		_firstAxis!.CopyEnum(target, "TechFieldbus", TechnologyFieldbus.Profinet);
		_firstAxis!.CopyEnum(target, "TechRegenerativeBrake", TechnologyRegenerativeBrake.Any);
		_firstAxis!.CopyEnum(target, "TechMotionControl", TechnologyMotionControl.Any);
		_firstAxis!.CopyEnum<TechnologyNumericalControlType>(target, "TechnologyNumericalControl", TechnologyNumericalControlType.CNCSolution);

		// Like the supply keys, these two values were written into the first axis from the DC link
		// before it became the source.
		int freqConAmbTempDefaultValue = 40;
		_firstAxis!.CopyInt(target, "FreqConvAmbTemp", freqConAmbTempDefaultValue);

		int freqConvInstAltDefaultValue = 1000;
		_firstAxis!.CopyInt(target, "FreqConvInstAlt", freqConvInstAltDefaultValue);

		// The portfolio-selection visited flag is also copied from the first axis, with false
		// passed as the fallback.
		bool bypassPortfolioSelectionVisited = false;
		_firstAxis!.CopyBool(target, "PortfolioSelectionVisited", bypassPortfolioSelectionVisited);
	}
}
