/*
 * Carries the combi slot type whose assignment was swapped, fixed at construction, to slot-swap
 * event handlers.
 */
using System;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.Converter.UI.Backend.LineModule.Controllers.Combi
{
    public class CombiAssignmentSlotSwapEventArgs : EventArgs
    {
        public CombiSlotType ChangedSlotType { get; }


        public CombiAssignmentSlotSwapEventArgs(CombiSlotType changedSlotType)
        {
            ChangedSlotType = changedSlotType;
        }
    }
}
