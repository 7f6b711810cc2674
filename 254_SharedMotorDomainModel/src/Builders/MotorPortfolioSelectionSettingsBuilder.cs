/*
 * Fluent builder for MotorPortfolioSelectionSettings. It gathers the solution, gearbox,
 * speed-control, ambient, explosion-protection, certificate, converter, series and safety choices
 * and passes them to the constructor in Build. Each With method overwrites one field and returns
 * the same builder, so the last call wins. Nothing is validated here: fields never set reach the
 * constructor with their default values.
 */
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using System.Collections.Generic;

namespace Shared.Motor.DomainModel.Builders;

public class MotorPortfolioSelectionSettingsBuilder
{
	public MotorPortfolioSelectionSettingsBuilder()
	{
	}

	private MotorSolution _motorSolution;
	private GearboxPortfolio? _gearboxPortfolio;
	private TechnologySpeedControlMode _speedControlMode;
	private AmbientConditionsMotor? _motorAmbientConditions;
	private ExplosionProtectionDustPortfolio _explosionProtectionDust;
	private ExplosionProtectionGasPortfolio _explosionProtectionGas;
	private ProductCertificates _productCertificates;
	/// <summary>
	/// Stays false when WithIsConverterIntegrated is never called.
	/// </summary>
	private bool _isConverterIntegrated;
	/// <summary>
	/// Both series lists stay null until they are set, and the reference the caller passes in is
	/// stored as is.
	/// </summary>
	private IReadOnlyList<int> _motorSeries;
	private IReadOnlyList<int> _gearboxSeries;
	private SelectedSafetyPortfolioSettings? _safetySettings;

	/// <summary>
	/// Argument order must match the constructor's parameters; the two series lists share a type,
	/// so swapping them would still compile. A later Build after more With calls reflects the newer
	/// values.
	/// </summary>
	public MotorPortfolioSelectionSettings Build()
		=> new(
			_motorSolution,
			_gearboxPortfolio,
			_speedControlMode,
			_motorAmbientConditions,
			_explosionProtectionDust,
			_explosionProtectionGas,
			_productCertificates,
			_isConverterIntegrated,
			_motorSeries,
			_gearboxSeries,
			_safetySettings);

	public MotorPortfolioSelectionSettingsBuilder WithMotorSolution(MotorSolution value)
	{
		_motorSolution = value;
		return this;
	}

	public MotorPortfolioSelectionSettingsBuilder WithGearBoxPortfolio(GearboxPortfolio? value)
	{
		_gearboxPortfolio = value;
		return this;
	}

	public MotorPortfolioSelectionSettingsBuilder WithSpeedControlMode(TechnologySpeedControlMode value)
	{
		_speedControlMode = value;
		return this;
	}

	public MotorPortfolioSelectionSettingsBuilder WithMotorAmbientConditions(AmbientConditionsMotor? value)
	{
		_motorAmbientConditions = value;
		return this;
	}

	public MotorPortfolioSelectionSettingsBuilder WithExplosionProtectionDust(ExplosionProtectionDustPortfolio value)
	{
		_explosionProtectionDust = value;
		return this;
	}

	public MotorPortfolioSelectionSettingsBuilder WithExplosionProtectionGas(ExplosionProtectionGasPortfolio value)
	{
		_explosionProtectionGas = value;
		return this;
	}

	public MotorPortfolioSelectionSettingsBuilder WithProductCertificates(ProductCertificates value)
	{
		_productCertificates = value;
		return this;
	}

	public MotorPortfolioSelectionSettingsBuilder WithIsConverterIntegrated(bool value)
	{
		_isConverterIntegrated = value;
		return this;
	}

	public MotorPortfolioSelectionSettingsBuilder WithMotorSeries(IReadOnlyList<int> value)
	{
		_motorSeries = value;
		return this;
	}

	public MotorPortfolioSelectionSettingsBuilder WithGearboxSeries(IReadOnlyList<int> value)
	{
		_gearboxSeries = value;
		return this;
	}

	public MotorPortfolioSelectionSettingsBuilder WithSafetySettings(SelectedSafetyPortfolioSettings? value)
	{
		_safetySettings = value;
		return this;
	}
}
