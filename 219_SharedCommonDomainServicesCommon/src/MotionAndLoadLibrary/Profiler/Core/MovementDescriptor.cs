/*
 * Captures a movement's definition. The constructor copies the movement-level parameters and each
 * phase's parameters into new bags, skipping any parameter in the calculated list. It then exposes
 * those bags, the calculated-parameter list, the movement type and the user-defined name through
 * read-only properties. No reference to the source movement is kept after construction.
 */
using System.Collections.Generic;
using System.Linq;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Base.Tools;
using Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Contracts;

namespace Shared.Common.DomainServices.Commons.MotionAndLoadLibrary.Profiler.Core
{
    [System.Serializable]
    public class MovementDescriptor : IMovementDescriptor
    {
        #region ctor

        public MovementDescriptor(IMovement movement,
                                  IEnumerable<PhysicalParameter> calculatorPosition)
        {
            movement.CheckForNullValue("movement");
            MovementData = new ParameterBag();
            phasesData = new List<ParameterBag>();
            // The calculated list must be filled before the CopyDictionary calls below, because
            // they filter against it; a null calculatorPosition makes the List constructor throw
            // here.
            calculatedValues = new List<PhysicalParameter>(calculatorPosition);

            CopyDictionary(movement.DefinitionParameter, MovementData);

            foreach(var phase in movement.Phases)
            {
                var newBag = new ParameterBag();
                // Phase bags are added in the order movement.Phases enumerates them, so the i-th
                // bag in PhasesData belongs to the i-th phase.
                CopyDictionary(phase.DefinitionParameter, newBag);

                phasesData.Add(newBag);
            }
            TypeOfMovement = movement.TypeOfMovement;
            UserDefinedName = movement.UserDefinedName;
        }

        private void CopyDictionary(ParameterBag source, ParameterBag destination)
        {
            foreach(var item in source)
            {
                // Calculated parameters are left out. For example, with source parameters A and B
                // and a calculated list of {B}, only A is copied. Each kept item is copied field
                // by field into a new ParameterItem.
                if(!calculatedValues.Contains(item.Parameter))
                {
                    destination.Add(new ParameterBag.ParameterItem()
                                                    {
                                                        Parameter = item.Parameter,
                                                        PreciseValue = item.PreciseValue,
                                                        ValueGain = item.ValueGain
                                                    });
                }
            }
        }

        #endregion

        #region public methods

        #region properties

        public IEnumerable<PhysicalParameter> CalculatedData
        {
            get { return calculatedValues; }
        }

        public IEnumerable<ParameterBag> PhasesData
        {
            get { return phasesData; }
        }

        public ParameterBag MovementData { get; private set; }

        public MovementType TypeOfMovement { get; private set; }

        public string UserDefinedName { get; private set; }

        #endregion

        #endregion
        #region private data

        private readonly List<PhysicalParameter> calculatedValues;

        #endregion

        #region private data

        private readonly List<ParameterBag> phasesData;

        #endregion
    }
}
