/*
 * Runs the length check for a signal cable connection as a queued service job. JobFunction sums
 * the selected cable lengths through SumUpSelectedLengths, adds the tail length found for the
 * basic cable's order number by GetCableTailLength, then passes the total and the cable count to a
 * LengthChecker built on the input's permissible length provider. Each per-cable length is
 * collected in one list created per job, which ends up in the LengthCheckResult next to the raw
 * total, the checker's calculated total, the permissible length and the validation outcome. Both
 * helpers reach the database through the adapter injected at construction.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices;
using Shared.Cable.DomainServices.CableGeneralDataProvider;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Cable.ApplicationServices.SS_GetSignalConnLengthCheckDetails;

public class SS_GetSignalConnLengthCheckDetails : ServiceBase<GetSignalConnLengthCheckDetailsInput, GetSignalConnLengthCheckDetailsResult>, ISS_GetSignalConnLengthCheckDetails
{
    /// <summary>
    /// Handed to ServiceBase together with normal task priority.
    /// </summary>
    private const int MaxRequestTableSize = 5;

    private readonly IDBAdapterForCables _dbAdapterForCables;

    public SS_GetSignalConnLengthCheckDetails(IServiceInfrastructure serviceInfrastructure,
        IDBAdapterForCables dbAdapterForCables)
        : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
    {
        _dbAdapterForCables = dbAdapterForCables;
    }

    protected override GetSignalConnLengthCheckDetailsResult JobFunction(GetSignalConnLengthCheckDetailsInput input,
        CancelableProgress<int> progress,
        CancellationToken cancelToken)
    {
        if (CheckInputParameters(input))
        {
            // Filled first by SumUpSelectedLengths and then, if one exists, by the cable tail
            // entry below.
            var cableLengthsDetails = new List<(CableVariant, SZDouble)>();

            (double cableLength, int numberOfSelectedCables) = SumUpSelectedLengths(input.ConnectionLengthInfos, cableLengthsDetails);

            // The tail counts only when one is found and is greater than zero; e.g. selected
            // lengths summing to 10 with a tail of 0.5 give cableLength 10.5 and a CableTail entry
            // after the selected cables.
            SZDouble? cableTailLength = GetCableTailLength(input.ConnectionLengthInfos.BasicCable.CableOrderNumber, input.SelectedProductInfo);
            if (cableTailLength.HasValue && Compare.Double.IsGreater(cableTailLength.Value, 0))
            {
                cableLength += cableTailLength.Value.Value;
                cableLengthsDetails.Add((CableVariant.CableTail, new SZDouble(cableTailLength.Value.Value)));
            }

            // Length check with respect to permissible maximum cable length
            var lengthChecker = new LengthChecker(input.PermissibleCableLengthProvider, false, 2d);
            (ValidationResult resultCableLength, double totalCalculatedCableLength, SZDouble? permissibleLength)
                = lengthChecker.CheckCable(cableLength, numberOfSelectedCables);

            // cableLength is the raw sum including the tail, while totalCalculatedCableLength is
            // what the checker derived from it and the cable count.
            var lengthChekResult = new LengthCheckResult(permissibleLength, cableLengthsDetails, cableLength, 
                totalCalculatedCableLength, resultCableLength);
            
            return new GetSignalConnLengthCheckDetailsResult(lengthChekResult);
        }

        // Reached only when CheckInputParameters returns false; an empty LengthCheckResult is
        // returned unless cancellation was requested.
        cancelToken.ThrowIfCancellationRequested();

        return new GetSignalConnLengthCheckDetailsResult(new LengthCheckResult());
    }

    /// <summary>
    /// Throws ArgumentNullException when the input or its permissible length provider is null and
    /// otherwise returns true; NotNullWhen lets the caller use input without further null checks
    /// after a true result.
    /// </summary>
    internal bool CheckInputParameters([NotNullWhen(true)] GetSignalConnLengthCheckDetailsInput? input)
    {
        if (input?.PermissibleCableLengthProvider is null)
        {
            throw new ArgumentNullException(nameof(input));
        }

        return true;
    }

    private (double cableLength, int numberOfCables) 
        SumUpSelectedLengths(ConnectionLengthInfos connectionLengthInfos, List<(CableVariant, SZDouble)> cableLengthsDetails)
    {
        // A fresh data provider and accumulator are built on every call over the injected adapter,
        // and the accumulator is given the caller's details list together with the length infos.
        var generalDataProvider = new SignalCableGeneralDataProvider(_dbAdapterForCables);
        var selectedLengthsAccumulator =
            new SelectedLengthsAccumulator(generalDataProvider, 2d);

        (double cableLength, int numberOfCables) 
            = selectedLengthsAccumulator.SumUpSelectedLengths(connectionLengthInfos, cableLengthsDetails);
        return (cableLength, numberOfCables);
    }

    private SZDouble? GetCableTailLength(string baseCableOrderNumber, SelectedProductInfoAtCableEnds selectedProductInfo)
    {
        // Looks up the signal connection for the basic cable from the selected motor and
        // converter; when none is found the ?. yields null and the caller adds no tail.
        var signalConnectionProvider = new SignalConnectionProvider(_dbAdapterForCables, selectedProductInfo.SelectionInfoMotor, selectedProductInfo.SelectionInfoConverter);

        return signalConnectionProvider.GetSignalConnectionForCable(baseCableOrderNumber)?.CableTailLength;
    }
}
