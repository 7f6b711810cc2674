/*
 * Holds a set of transmission links and passes speed, torque and acceleration through a contiguous
 * range of their stages, each link's result feeding the next. Input calculations walk from the
 * load side toward the motor in descending Stage order. Output calculations walk the other way in
 * ascending order. The braking variants follow the same walks but call the links' braking
 * formulas.
 */
#nullable enable
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainServices.Interfaces.Transmission;

namespace Shared.Motor.DomainServices.Transmission
{
    public class TransmissionChain : ITransmissionChain
    {
        /// <summary>
        /// Kept in insertion order; each calculation sorts by Stage on every call, so links may be
        /// added in any order, and links sharing a Stage run in insertion order because LINQ
        /// ordering is stable.
        /// </summary>
        private List<ITransmissionLink> Links { get; }

        public TransmissionChain()
        {
            Links = [];
        }

        public void AddLink(ITransmissionLink transmissionLink)
        {
            Links.Add(transmissionLink);
        }

        /// <summary>
        /// Applies every link with toStage &lt;= Stage &lt;= fromStage, highest stage first: with
        /// stages 1, 2, 3, fromStage 3 and toStage 2, link 3 then link 2 run and link 1 is skipped.
        /// If fromStage &lt; toStage or no stage falls in range, the copied output comes back
        /// unchanged.
        /// </summary>
        public ValuesToTransmit CalculateInput(ValuesToTransmit output, bool isPause, bool applyFriction, int fromStage, int toStage)
        {
            // Works on a new instance, so the caller's object is not the one handed to the first
            // link.
            var result = new ValuesToTransmit(output.Speed, output.Torque, output.Acceleration, output.OperationMode);
            foreach (var link in Links.OrderByDescending(x => x.Stage))
            {
                if (link.Stage <= fromStage)
                {
                    if (link.Stage < toStage)
                    {
                        // In descending order every remaining link is lower still, so stopping
                        // here ends the walk.
                        break;
                    }

                    result = link.CalculateInput(result, isPause, applyFriction);
                }
            }
            return result;
        }

        /// <summary>
        /// Mirror of CalculateInput: lowest stage first, covering fromStage &lt;= Stage &lt;=
        /// toStage.
        /// </summary>
        public ValuesToTransmit CalculateOutput(ValuesToTransmit input, bool isPause, bool applyFriction, int fromStage, int toStage)
        {
            var result = new ValuesToTransmit(input.Speed, input.Torque, input.Acceleration, input.OperationMode);
            foreach (var link in Links.OrderBy(x => x.Stage))
            {
                if (link.Stage >= fromStage)
                {
                    if (link.Stage > toStage)
                    {
                        break;
                    }

                    result = link.CalculateOutput(result, isPause, applyFriction);
                }
            }
            return result;
        }

        public ValuesToTransmit CalculateInputForBraking(ValuesToTransmit output, int fromStage, int toStage)
        {
            var result = new ValuesToTransmit(output.Speed, output.Torque, output.Acceleration, output.OperationMode);
            foreach (var link in Links.OrderByDescending(x => x.Stage))
            {
                if (link.Stage <= fromStage)
                {
                    if (link.Stage < toStage)
                    {
                        break;
                    }

                    result = link.CalculateInputForBraking(result);
                }
            }
            return result;
        }

        public ValuesToTransmit CalculateOutputForBraking(ValuesToTransmit input, int fromStage, int toStage)
        {
            var result = new ValuesToTransmit(input.Speed, input.Torque, input.Acceleration, input.OperationMode);
            foreach (var link in Links.OrderBy(x => x.Stage))
            {
                if (link.Stage >= fromStage)
                {
                    if (link.Stage > toStage)
                    {
                        break;
                    }

                    result = link.CalculateOutputForBraking(result);
                }
            }
            return result;
        }

        /// <summary>
        /// Each link copies itself through Clone, so the new chain owns a separate list of link
        /// objects.
        /// </summary>
        public ITransmissionChain Clone()
        {
            var result = new TransmissionChain();
            foreach (var link in this.Links)
            {
                result.AddLink(link.Clone());
            }
            return result;
        }
    }
}
