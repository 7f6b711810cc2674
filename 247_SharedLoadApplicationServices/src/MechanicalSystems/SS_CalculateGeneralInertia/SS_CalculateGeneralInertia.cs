/*
 * Calculates general inertia for a list of objects. The service validates the required inputs and
 * checks for cancellation. It then computes per-object results plus a total and validates those
 * results. The total is published only when every result object passes AllValid. An empty input
 * list yields an empty result list with a null total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.DomainModel;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.GeneralInertiaEditor;
using Shared.Load.DomainServices.GeneralInertiaEditor;

namespace Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateGeneralInertia
{
    /// <inheritdoc />
    public class CalculateGeneralInertiaResult : ICloneable<CalculateGeneralInertiaResult>
    {
        /// <inheritdoc />
        public CalculateGeneralInertiaResult()
        {
            // A new result starts with an empty list, so a fresh or empty-input result never
            // exposes a null ResultObjects.
            ResultObjects = [];
        }

        /// <summary>
        /// Gets the result objects containing calculated general inertia data.
        /// </summary>
        public List<GeneralInertiaData> ResultObjects { get; set; }

        /// <summary>
        /// Gets the overall general inertia calculated.
        /// </summary>
        public double? TotalInertia { get; set; }

        /// <inheritdoc />
        public CalculateGeneralInertiaResult Clone()
        {
            // The total is copied by value and the list through CloneList.
            return new CalculateGeneralInertiaResult
            {
                TotalInertia = this.TotalInertia,
                ResultObjects = this.ResultObjects.CloneList(),
            };
        }
    }

    /// <summary>
    /// Concrete service to caltulardte general inertia.
    /// </summary>
    public class SS_CalculateGeneralInertia : ServiceBase<CalculateGeneralInertiaInput, CalculateGeneralInertiaResult>, ISS_CalculateGeneralInertia
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="serviceInfrastructure">The service infrastructure.</param>
        public SS_CalculateGeneralInertia(IServiceInfrastructure serviceInfrastructure)
            : base(serviceInfrastructure: serviceInfrastructure, taskPriority: TaskPriority.Normal, maxRequestCacheSize: 5)
        {
        }

        /// <inheritdoc />
        protected override CalculateGeneralInertiaResult JobFunction(CalculateGeneralInertiaInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Starts with an empty list and a null TotalInertia; this is what is returned when
            // there are no input objects.
            var calcResult = new CalculateGeneralInertiaResult();
            // Precondition: input and input.Objects must be non-null, since both are dereferenced
            // without a check.
            if (input.Objects.Count > 0)
            {
                // Input validation runs before the cancellation check, so it completes even on a
                // cancelled request.
                GeneralInertiaValidator.ValidateNesceccaryInputs(input.Objects);
                cancelToken.ThrowIfCancellationRequested();

                (calcResult.ResultObjects, var totalInertia) = GeneralInertiaCalculator.CalculateGeneralInertia(input.Objects);
                // Validation runs on the calculated objects, and AllValid then reads their state
                // on the next line.
                GeneralInertiaValidator.ValidateObjects(calcResult.ResultObjects);

                // All is true for an empty sequence. If the calculator returns no objects, the
                // total is still set.
                if (calcResult.ResultObjects.All(GeneralInertiaValidator.AllValid))
                {
                    // If any single object fails AllValid, TotalInertia stays null even though
                    // per-object results are returned.
                    calcResult.TotalInertia = totalInertia;
                }
            }
            return calcResult;
        }
    }
}
