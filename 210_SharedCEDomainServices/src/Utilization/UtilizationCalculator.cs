/*
 * Estimates a control unit's utilization as a nullable sum. The sum starts from a value in the
 * control unit's database record and adds contributions from axes, line modules, terminal modules,
 * axis terminal modules, option boards and, when encoders are present, encoder sampling. Calculate
 * fixes the order of these steps. Each private helper builds a Pipeline seeded with 0.0, pipes one
 * or more calculation steps with freshly created data providers, and returns the pipeline's result
 * for one slice of the input. The injected database adapter is the only shared state and is used
 * just for the extra CU3x0 contribution; a null anywhere in the chain makes the whole result null.
 */
using Shared.CE.DomainModel;
using Shared.CE.DomainModel.Utilization;
using Shared.CE.DomainServices.Interfaces;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.Pipeline;
using Shared.Converter.DomainModel.FrequencyConverter;
using Siemens.Sizer.ConfigurationEngineInterface;
using System.Collections.Generic;
using System.Linq;

namespace Shared.CE.DomainServices.Utilization;
/// <summary>
/// Apart from the adapter, nothing is kept between calls, because each helper creates its providers
/// and pipeline anew every time it runs.
/// </summary>
public sealed class UtilizationCalculator
{
    /// <summary>
    /// Read only by CalculateAdditionalUtilization, so it goes unused when the control unit is not
    /// a CU3x0.
    /// </summary>
    private readonly IDBAdapterForControlElectronics _dbAdapter;

    public UtilizationCalculator( IDBAdapterForControlElectronics dbAdapter )
    {
        _dbAdapter = dbAdapter;
    }

    /// <summary>
    /// Returns null when either input is null or when the start value or any contribution comes
    /// back null, and otherwise the sum. Example: StartUtilization 10.0 on a CU3x0 with an
    /// additional 2.0, axes 30.0, line modules 5.0 and every other part 0.0 gives 47.0.
    /// </summary>
    public double? Calculate( UtilizationData? data, ControlUnitData? cuDbData, IConfigurationStatus configurationStatus )
    {
        if( data is null || cuDbData is null )
        {
            return null;
        }

        // Starting point taken from the database record; if it is null, lifted nullable addition
        // keeps the total null, so the result is null whatever the modules add.
        double? utilization = cuDbData.StartUtilization;
        // Only CU3x0 units get the extra per-CU contribution. This step runs without a HasValue
        // check, but adding anything to null still yields null.
        if( cuDbData.ControlUnitType == ControlUnitType.CU3x0 )
        {
            utilization += CalculateAdditionalUtilization( data );
        }
        // Each later contribution is computed only while the running total is non-null. Once the
        // total or a helper's result is null, the total stays null and the remaining helpers are
        // skipped.
        if( utilization.HasValue )
        {
            utilization += CalculateUtilizationBasedOnAxes( data, cuDbData.UtilizationFactor );
        }
        if( utilization.HasValue )
        {
            utilization += CalculateUtilizationBasedOnLineModules( data );
        }
        if( utilization.HasValue )
        {
            utilization += CalculateUtilizationBasedOnTerminalModules( data );
        }
        if( utilization.HasValue )
        {
            utilization += CalculateUtilizationBasedOnAxisTerminalModules( data );
        }
        if( utilization.HasValue )
        {
            utilization += CalculateUtilizationBasedOnOptionBoards( configurationStatus );
        }
        // Encoder load is added only if at least one provider reports a positive encoder count;
        // otherwise no encoder step runs at all.
        if( data.EncoderProviders.Any( kv => kv.Value.EncoderCount > 0 ) && utilization.HasValue )
        {
            // Pairs each axis's first sampling value with the encoder count of the provider stored
            // under that axis's ItemId, so every axis container needs an entry in
            // EncoderProviders. ToArray builds the pairs once before they are handed to the
            // pipeline.
            var values = data.AxisContainers
                             .Select(
                                     axis => (
                                                 axis.Performance.FirstSampling.Value,
                                                 data.EncoderProviders[axis.ItemId].EncoderCount
                                     )
                             )
                             .ToArray();
            utilization += CalculateEncoderUtilization( values );
        }

        return utilization;
    }

    /// <summary>
    /// Feeds the count of control units per internal id into the step that reads from the database
    /// adapter, with 0.0 as the pipeline's initial result.
    /// </summary>
    private double? CalculateAdditionalUtilization( UtilizationData data )
    {
        return new Pipeline<IDictionary<int, int>, double?>().SetInitialForResult( 0.0 )
                                                             .Pipes(
                                                                    new CalculateAdditionalUtilization( _dbAdapter
                                                                    )
                                                             )
                                                             .GetResultFor( data.NumberOfCusByInternalId );
    }

    /// <summary>
    /// All three providers share the control unit's utilization factor. The steps run in the order
    /// axis, function module, safety over the same axis containers, and the axis step also receives
    /// whether a parallel line module is assigned.
    /// </summary>
    private static double? CalculateUtilizationBasedOnAxes( UtilizationData data, double utilizationFactor )
    {
        var axisDataProvider = new AxisDataProvider( utilizationFactor );
        var functionModuleDataProvider = new FunctionModuleDataProvider( utilizationFactor );
        var safetyDataProvider = new SafetyDataProvider( utilizationFactor );
        return new Pipeline<IEnumerable<ExtendedAxisPropertyContainer>, double?>().SetInitialForResult( 0.0 )
                                                                                  .Pipes(
                                                                                         new CalculateAxisUtilization(
                                                                                              axisDataProvider,
                                                                                              data.HasParallelLineModuleAssigned
                                                                                         ),
                                                                                         new CalculateFunctionModuleUtilization(
                                                                                              functionModuleDataProvider
                                                                                         ),
                                                                                         new CalculateSafetyUtilization(
                                                                                              safetyDataProvider
                                                                                         )
                                                                                  )
                                                                                  .GetResultFor( data.AxisContainers );
    }

    /// <summary>
    /// Single-step pipeline over the line module containers, using a new LineModuleDataProvider and
    /// 0.0 as the initial result.
    /// </summary>
    private static double? CalculateUtilizationBasedOnLineModules( UtilizationData data )
    {
        var lineModuleDataProvider = new LineModuleDataProvider();
        return new Pipeline<IEnumerable<ExtendedLineModulePropertyContainer>, double?>().SetInitialForResult( 0.0 )
                                                                                        .Pipes(
                                                                                               new CalculateLineModuleUtilization(
                                                                                                   lineModuleDataProvider
                                                                                               )
                                                                                        )
                                                                                        .GetResultFor(
                                                                                             data.LineModuleContainers
                                                                                        );
    }

    /// <summary>
    /// Works on the terminal module containers. The terminal modules attached to axes are handled
    /// by the next helper, though both use a TerminalModuleDataProvider.
    /// </summary>
    private static double? CalculateUtilizationBasedOnTerminalModules( UtilizationData data )
    {
        var terminalModuleDataProvider = new TerminalModuleDataProvider();
        return
            new
                Pipeline<IEnumerable<Shared.CE.DomainModel.TerminalModules.TerminalModuleContainer>, double?>().SetInitialForResult(
                                                                                                                     0.0
                                                                                                                 )
                                                                                                                .Pipes(
                                                                                                                     new
                                                                                                                         CalculateTerminalModuleUtilization(
                                                                                                                             terminalModuleDataProvider
                                                                                                                         )
                                                                                                                 )
                                                                                                                .GetResultFor(
                                                                                                                     data.TerminalModuleContainers
                                                                                                                 );
    }

    /// <summary>
    /// Takes the terminal modules attached to axes, each call with its own fresh
    /// TerminalModuleDataProvider.
    /// </summary>
    private static double? CalculateUtilizationBasedOnAxisTerminalModules( UtilizationData data )
    {
        var terminalModuleDataProvider = new TerminalModuleDataProvider();
        return new Pipeline<IEnumerable<TerminalModule>, double?>().SetInitialForResult( 0.0 )
                                                                   .Pipes(
                                                                          new CalculateAxisTerminalModuleUtilization(
                                                                              terminalModuleDataProvider
                                                                          )
                                                                   )
                                                                   .GetResultFor( data.AxisTerminalModules );
    }

    /// <summary>
    /// The only contribution drawn from the configuration status rather than from UtilizationData,
    /// which is why Calculate passes that status through.
    /// </summary>
    private static double? CalculateUtilizationBasedOnOptionBoards( IConfigurationStatus configurationStatus )
    {
        var optionBoardDataProvider = new OptionBoardDataProvider();
        return new Pipeline<IConfigurationStatus, double?>().SetInitialForResult( 0.0 )
                                                            .Pipes(
                                                                   new CalculateOptionBoardUtilization(
                                                                       optionBoardDataProvider
                                                                   )
                                                            )
                                                            .GetResultFor( configurationStatus );
    }

    /// <summary>
    /// Each tuple holds one axis's first sampling value and its encoder count, in the order
    /// Calculate built them from the axis containers.
    /// </summary>
    private static double? CalculateEncoderUtilization( IEnumerable<(double, int)> values )
    {
        var encoderDataProvider = new EncoderDataProvider();
        return new Pipeline<IEnumerable<(double, int)>, double?>().SetInitialForResult( 0.0 )
                                                                  .Pipes( new CalculateEncoderUtilization( encoderDataProvider ) )
                                                                  .GetResultFor( values );
    }
}
