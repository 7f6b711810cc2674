/*
 * Declares what a controller offers for a DC link arrangement: the arrangement state, optional
 * width, height and depth limits, dimension validation results and the capacitor module count. It
 * also raises a separate event for each kind of change. Toolbar operations are fetched from the
 * controller, and each OperationResult is passed back to it for applying.
 */
using System;
using Desktop.Common.UI.Backend.Controller;
using Desktop.DCLink.UI.Backend.Arrangement;
using Shared.Common.DomainServices.Commons;
using Shared.DCLink.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.Arrangement.Operation;
using Siemens.Sizer.UnitHandling.Interfaces;
using System.Collections.Generic;

namespace Desktop.DCLink.UI.Backend.Arrangement
{
    public interface IArrangementController : IController
    {
        event EventHandler ArrangementStateChanged;
        event EventHandler ArrangementValidationStateChanged;
        event EventHandler ArrangementValidationResultChanged;
        event EventHandler NumberOfCapacitorModulesChanged;
        event EventHandler LimitsChanged;

        ArrangementState State { get; }

        bool GetShowPowerComponents();
        void SetShowPowerComponents(bool value);
        /// <summary>
        /// These setters take nullable values, matching the nullable MaxWidth, MaxHeight and
        /// MaxDepth getters.
        /// </summary>
        void SetMaxWidth(double? maxWidth);
        void SetMaxHeight(double? maxHeight);
        void SetMaxDepth(double? maxDepth);

        DimensionValidationResult ArrangementDimensionValidationResult { get; }
        bool ValidationIsPending { get; }
        bool ArrangementValidationIsPending { get; }
        void UpdateSelection(string selectedItemId);
        /// <summary>
        /// Pairs with ApplyToolbarOperationResult, which is where an OperationResult comes back to
        /// the controller.
        /// </summary>
        IEnumerable<IOperation> GetToolbarOperations();
        void ApplyToolbarOperationResult(OperationResult result);

        double? MaxWidth { get; }
        double? MaxHeight { get; }
        double? MaxDepth { get; }
        bool IsDcLinkValid { get; }
        int NumberOfCapacitorModules { get; }

        /// <summary>
        /// Returns an int count, the same type as the NumberOfCapacitorModules property.
        /// </summary>
        int GetNumberOfCapacitorModules();

        void SetNumberOfCapacitorModules(int value);
    }
}
