/*
 * Builds the low-output-frequency and IGBT data provider for one axis. Single-axis drive types get
 * the frequency-converter implementation and all other types get the motor-module implementation.
 * Both implementations receive the same motor data and converter data provider from sibling
 * factories and differ only in which database adapter they are given. The calculator factory calls
 * this only when options are considered.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons;
using Shared.Converter.DomainServices.Interfaces.Common;

namespace Desktop.Converter.Infrastructure.Factories.Common;

public class LowOutputFrequencyAndIgbtDataProviderFactory(
    IProject project,
    IDBAdapterForFreqConv dbAdapterForFreqConv,
    IDBAdapterForMotorModules dbAdapterForMotorModules,
    IConverterDataProviderFactory converterDataFactory,
    IMotorData4ConverterDimensioningFactory motorDataFactory) : ILowOutputFrequencyAndIgbtDataProviderFactory
{
  private readonly IProject _project = project;
  private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv = dbAdapterForFreqConv;
  private readonly IDBAdapterForMotorModules _dbAdapterForMotorModules = dbAdapterForMotorModules;
  private readonly IConverterDataProviderFactory _converterDataFactory = converterDataFactory;
  private readonly IMotorData4ConverterDimensioningFactory _motorDataFactory = motorDataFactory;

  [ExcludeFromCodeCoverage]
  public ILowOutputFrequencyAndIgbtDataProvider? Create(string axisId)
  {
    var axis = _project.GetAxis(axisId);
    // An unknown axis returns null before any sibling factory is called.
    if (axis == null) return null;

    // Motor and converter data are fetched before the drive type is checked, because both
    // implementations need them.
    var motorData = _motorDataFactory.GetMotorData4ConverterDimensioning(axisId);
    var converterDataProvider = _converterDataFactory.GetConverterDataProvider(axisId);

    if (axis.GetPortfolioSettings().GetAxisDriveType().IsSingleAxis())
    {
      // Fully qualified names are needed because both namespaces declare a class with the same
      // name.
      return new Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation.LowOutputFrequencyAndIgbtDataProvider(
        _dbAdapterForFreqConv,
        converterDataProvider,
        motorData);
    }
    else
    { 
      return new Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation.LowOutputFrequencyAndIgbtDataProvider(
        _dbAdapterForMotorModules,
        converterDataProvider,
        motorData);
    }
  }
}
