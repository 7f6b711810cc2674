/*
 * Runs a current check for one base power cable as a scheduled job. It validates the input, looks
 * up the cable by order number through the cable database adapter, passes the cable to the input's
 * current checker and wraps what comes back. Progress is reported at 1, 25, 50 and 100, with a
 * cancellation check at each step. Cancellation reaches the caller; any other exception produces a
 * result with a null Result and a default MotorTechnology instead.
 */
using System;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Cable.DomainModel;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Shared.Cable.ApplicationServices.SS_GetCurrentCheckDetails;

public class SS_GetCurrentCheckDetails : ServiceBase<GetCurrentCheckDetailsInput, GetCurrentCheckDetailsResult>, ISS_GetCurrentCheckDetails
{
    private const int MaxRequestTableSize = 50;

    private IDBAdapterForCables DbAdapterForCables { get; }

    public SS_GetCurrentCheckDetails(IServiceInfrastructure serviceInfrastructure, IDBAdapterForCables dbAdapterForCables)
        : base(serviceInfrastructure, TaskPriority.Normal, MaxRequestTableSize)
    {
        DbAdapterForCables = dbAdapterForCables;
    }

    protected override GetCurrentCheckDetailsResult JobFunction(GetCurrentCheckDetailsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
    {
        try
        {
            progress?.ReportOrThrowIfCancellationRequested(1, cancelToken);
            // Any exception raised by these checks is caught below and turned into the empty
            // result. It is not passed on to the caller.
            CheckInputParameters(input);

            progress?.ReportOrThrowIfCancellationRequested(25, cancelToken);
            var basePowerCable = ReadBasePowerCable(input.BasePowerCableOrderNumber);

            progress?.ReportOrThrowIfCancellationRequested(50, cancelToken);
            (var result, var motorTechnology) = input.CurrentChecker.CheckCurrent(basePowerCable, cancelToken);

            progress?.ReportOrThrowIfCancellationRequested(100, cancelToken);
            return new GetCurrentCheckDetailsResult(result, motorTechnology);
        }
        catch (Exception exception)
        {
            if (exception is OperationCanceledException)
            {
                throw; //Do not hide cancel exceptions
            }

            progress?.ReportOrThrowIfCancellationRequested(100, cancelToken); //End of progress
            // Callers must treat a null Result as a failed check.
            // GetCurrentCheckDetailsResult.Clone accepts this null.
            return new GetCurrentCheckDetailsResult(null!, default);
        }
    }

    private static void CheckInputParameters(GetCurrentCheckDetailsInput detailsInput)
    {
        Precondition.IsNotNull(detailsInput, nameof(detailsInput));
        Precondition.IsNotNull(detailsInput.CurrentChecker, nameof(detailsInput.CurrentChecker));
    }

    private BasePowerCable ReadBasePowerCable(string orderNumber)
    {
        // A null or empty order number skips the database and gives a null cable. That null cable
        // is still passed to CheckCurrent.
        if (string.IsNullOrEmpty(orderNumber))
        {
            return null;
        }

        return DbAdapterForCables.GetBasePowerCableFromOrderNumber(orderNumber);
    }
}
