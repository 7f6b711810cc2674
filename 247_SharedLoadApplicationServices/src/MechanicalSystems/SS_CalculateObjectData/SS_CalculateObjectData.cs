/*
 * Runs an object-data calculation as a scheduled service job. It computes the input objects,
 * validates each computed object with a strategy picked for that object, and reports the totals
 * only when all objects pass. A center-of-mass and inertia accumulator is handed to the calculator
 * and read at the end, so calculation and validation both finish before any total is copied out.
 * An empty object list returns a result with an empty list and null totals.
 */
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Load.DomainModel.MechanicalSystems.DomainObjects.ObjectsEditor;
using Shared.Load.DomainServices.MechanicalSystems;
using Shared.Load.DomainServices.ObjectsEditor;
using Shared.Load.DomainServices.ObjectsEditor.ValidationStrategies;
using System.Linq;
using System.Threading;

namespace Shared.Load.ApplicationServices.MechanicalSystems.SS_CalculateObjectData
{
    public class SS_CalculateObjectData : ServiceBase<CalculateObjectDataInput, CalculateObjectDataResult>, ISS_CalculateObjectData
    {
        private readonly ObjectsEditorValidationStrategyFactory _strategyFactory;

        public SS_CalculateObjectData(IServiceInfrastructure serviceInfrastructure)
            : base(serviceInfrastructure, TaskPriority.Normal, maxRequestCacheSize: 5)
        {
            // One factory instance is kept for the service's lifetime, and strategies are looked
            // up from it per object.
            _strategyFactory = new ObjectsEditorValidationStrategyFactory();
        }

        protected override CalculateObjectDataResult JobFunction(CalculateObjectDataInput input,
                                                                 CancelableProgress<int> progress,
                                                                 CancellationToken cancelToken)
        {
            var output = new CalculateObjectDataResult();


            // With no objects, calculation and validation are skipped, so the totals remain null.
            if (input.Objects.Count > 0)
            {

                var centerOfMassAndInertia = new CenterOfMassAndInertia();

                // Calculate the Objects
                output.ResultObjects = ObjectsCalculator.TryCalculateObjectsData(input.Objects, centerOfMassAndInertia);

                // Cancellation is checked once, after calculation; validation then runs through
                // every object without further checks.
                cancelToken.ThrowIfCancellationRequested();


                // Validate input Data
                foreach (var calculatedObject in output.ResultObjects)
                {
                    // The strategy depends on the calculated object itself, so objects of
                    // different kinds in one list may be validated differently.
                    var strategy = _strategyFactory.GetStrategy(calculatedObject);

                    // Geometry is validated before necessary inputs; the outcome is not returned
                    // here but is read afterwards through AllValid.
                    strategy.ValidateGeometry(calculatedObject);
                    strategy.ValidateNecessaryInputs(calculatedObject);
                }


                // Report Results
                if (output.ResultObjects.All(obj => obj.AllValid()))
                {
                    // A single invalid object leaves all four totals null, while the computed
                    // objects, with their validation state, are still returned.
                    output.TotalInertia = centerOfMassAndInertia.TotalInertia;
                    output.TotalMass = centerOfMassAndInertia.TotalMass;
                    output.CenterOfMassRadius = centerOfMassAndInertia.ComRadius;
                    output.CenterOfMassAngle = centerOfMassAndInertia.ComAngle;
                }

            }

            return output;
        }
    }
}
