/*
 * Creates a new braking resistor dimensioning service on each call, passing it the injected
 * frequency-converter database adapter and validation checks.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces.FrequencyConverter;
using Shared.Converter.DomainServices.FrequencyConverter.BrakingResistorCalculation;
using Shared.Motor.DomainServices.Interfaces;

namespace Desktop.Converter.Infrastructure.Factories.Common;

public class DriveSystemBrakingResistorFactory(IDBAdapterForFreqConv dbAdapterForFreqConv, IFreqConvValidationChecks freqConvValidationChecks) : IDriveSystemBrakingResistorFactory
{
  private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv = dbAdapterForFreqConv;
  private readonly IFreqConvValidationChecks _freqConvValidationChecks = freqConvValidationChecks;

  /// <summary>
  /// There is no caching: every call returns a fresh instance that shares the same two
  /// collaborators.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public IDriveSystemBrakingResistorDimensioning CreateDriveSystemBrakingResistorDimensioning() => new DriveSystemBrakingResistorDimensioning(_dbAdapterForFreqConv, _freqConvValidationChecks);
}
