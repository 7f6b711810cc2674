/*
 * Serializes the given equipment tags to one JSON string and stores it on the solution under a
 * property chosen by the equipment type, then reports the solution as the changed fact.
 * CanExecuteInternal only requires TagList to be non-null, and CheckExecuteParameter reuses that
 * check.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using System;
using System.Collections.Generic;
using System.Text.Json;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.ValueObjects;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Transaction;


namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    /// <summary>
    /// Saves the equipment identifier tags of a type as a property of the solution
    /// </summary>
    public class SaveEquipmentIdentifierTagCommand : BusinessCommand
    {
        /// <summary>
        /// The same string serves as both the command's action context and the name of the returned
        /// transaction context.
        /// </summary>
        private const string SaveEquipmentIdentifierTag = "SGA.EquipmentIdentifier";


        /// <summary>
        /// <see cref="M:Cyravex.Base.Prism.SelectionTool.Commands.Business.BusinessCommand.CommandActionContext"/>
        /// </summary>
        protected override string CommandActionContext => SaveEquipmentIdentifierTag;


        /// <summary>
        /// Gets or sets the type of the equipment identifier
        /// </summary>
        public EquipmentTypeEnum EquipmentType { get; set; }


        /// <summary>
        /// Gets or sets a list of EquipmentTags
        /// </summary>
        public IEnumerable<EquipmentTag> TagList { get; set; }


        /// <summary>
        /// <see cref="M:Cyravex.Base.Prism.SelectionTool.Commands.Business.BusinessCommand.ActionAfterTransactionContextAction"/>
        /// </summary>
        protected override void ActionAfterTransactionContextAction() { }


        /// <summary>
        /// <see cref="M:Cyravex.Base.Prism.SelectionTool.Commands.Commands.BaseCommand.CanExecuteInternal(System.Object)"/>
        /// </summary>
        protected override bool CanExecuteInternal(object parameter)
        {
            // Only null is rejected, so an empty list passes and is later stored as the JSON array
            // "[]", replacing any tags saved before.
            return TagList != null;
        }


        /// <summary>
        /// <see cref="M:Cyravex.Base.Prism.SelectionTool.Commands.Commands.BaseCommand.CheckExecuteParameter(System.Object)"/>
        /// </summary>
        protected override bool CheckExecuteParameter(object parameter)
        {
            return CanExecuteInternal(parameter);
        }


        /// <summary>
        /// <see cref="M:Cyravex.Base.Prism.SelectionTool.Commands.Commands.BaseCommand.ExecuteInternal(System.Object)"/>
        /// </summary>
        protected override CommandResult ExecuteInternal(object parameter)
        {
            var solution = SolutionGraph.GetSolution();
            // The whole list becomes one JSON array string, and the property value is overwritten
            // rather than merged with earlier tags.
            var jsonString = JsonSerializer.Serialize(TagList);

            // The property key is the name of the matching SolutionExtensions member. For example,
            // Location writes to "EquipmentIdentifierLocations", and nameof keeps the key in step
            // with that member.
            switch (EquipmentType)
            {
                case EquipmentTypeEnum.Location:
                    solution.SetProperty(nameof(SolutionExtensions.EquipmentIdentifierLocations), jsonString);

                    break;
                case EquipmentTypeEnum.Unit:
                    solution.SetProperty(nameof(SolutionExtensions.EquipmentIdentifierUnits), jsonString);

                    break;
                default:
                    // Any other enum value throws before any property is set, so the solution
                    // stays unchanged.
                    throw new ArgumentOutOfRangeException();
            }

            // Only the solution is reported as changed, because the tags live as one of its
            // properties.
            return
                new CommandResult
                {
                    Facts = [solution],
                    TransactionContext = new TransactionContext(SaveEquipmentIdentifierTag)
                };
        }
    }
}
