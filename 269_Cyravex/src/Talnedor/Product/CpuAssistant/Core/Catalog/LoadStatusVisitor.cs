/*
 * Rates catalog article items by CPU load for one device and solution graph. For each item it
 * obtains a load calculator for the item's MLFB from the factory, reads the overall load status
 * and maps it to a colour and a tooltip key: green for okay, yellow for warning and red for every
 * critical variant.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Catalog;
using Cyravex.Business.SelectionTool.Model.Catalog.Visitor;
using Cyravex.SelectionTool.Business.Calculation.MotionControl;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Catalog
{
    internal class LoadStatusVisitor : CatalogVisitorBase<LoadStatus>
    {
        private readonly Device _device;
        private readonly Dictionary<ICatalogNode, LoadStatus> _result = new Dictionary<ICatalogNode, LoadStatus>();
        private readonly ISolutionGraph _solutionGraph;
        private readonly ICpuLoadCalculatorFactory _calculatorFactory;

        private const string ToolTipRed = "Motion.ToolTipRed";
        private const string ToolTipYellow = "Motion.ToolTipYellow";
        private const string ToolTipGreen = "Motion.ToolTipGreen";

        public LoadStatusVisitor(Device device, ISolutionGraph solutionGraph, ICpuLoadCalculatorFactory calculatorFactory)
        {
            _device = device;
            _solutionGraph = solutionGraph;
            _calculatorFactory = calculatorFactory;
        }

        public IReadOnlyDictionary<ICatalogNode, LoadStatus> Result => _result;

        public override LoadStatus DoForArticleCatalogItem(ArticleCatalogItem item)
        {
            // A new calculator per item unless the factory returns a cached one for this device
            // and MLFB.
            CpuLoadStatus status = _calculatorFactory.CreateLoadCalculator(item.Mlfb, _device, _solutionGraph).LoadStatus();
            // Any status not listed below keeps this default-constructed LoadStatus.
            var loadStatus = new LoadStatus();
            switch (status)
            {
                case CpuLoadStatus.Okay:
                    loadStatus = new LoadStatus(StatusColor.Green, ToolTipGreen);
                    break;
                case CpuLoadStatus.Warning:
                    loadStatus = new LoadStatus(StatusColor.Yellow, ToolTipYellow);
                    break;
                // Every critical variant shares the red colour and tooltip, so the specific cause
                // is not visible at this level.
                case CpuLoadStatus.CriticalLoadExceeded:
                case CpuLoadStatus.CriticalMultiCarrierSystemsUnsupported:
                case CpuLoadStatus.CriticalSuperTrakUnsupported:
                case CpuLoadStatus.CriticalSafeKinematicsUnsupported:
                case CpuLoadStatus.Critical:
                case CpuLoadStatus.CriticalCreditSystemExceeded:
                    loadStatus = new LoadStatus(StatusColor.Red, ToolTipRed);
                    break;
                default:
                    break;
            }
            return loadStatus;
        }
    }
}
