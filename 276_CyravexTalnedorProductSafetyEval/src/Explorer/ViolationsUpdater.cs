/*
 * Pushes the calculation result of every function under the registered root to the status
 * calculation service for the registered module. It remembers the function ids seen on the last
 * Update, so an id that has since disappeared is reported once with an OkResult. Update does
 * nothing until both Register calls have happened.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer
{
    public class ViolationsUpdater : IViolationsUpdater
    {
        private PluginModule _module;
        private Root _root;

        /// <summary>
        /// Empty at first, so the first Update reports no deleted functions.
        /// </summary>
        private List<Guid> _oldFunctionIds = new();

        private readonly IStatusCalculationService _statusCalculationService;

        public ViolationsUpdater(IStatusCalculationService statusCalculationService)
        {
            _statusCalculationService = statusCalculationService;
        }

        public void Update()
        {
            if (_module == null || _root == null)
            {
                return;
            }

            // For example, if the last Update saw A and B and the root now holds B and C, A gets
            // an OkResult here. B and C get their own results below.
            foreach (var deleted in DeletedFunctionIds())
            {
                _statusCalculationService.UpdateResult(_module.ModuleId, _module, deleted, new OkResult());
            }

            foreach (var function in ExistingFunctions())
            {
                _statusCalculationService.UpdateResult(_module.ModuleId, _module, function.Id, function.CalculationResult);
            }

            UpdateOldFunctionIds();
        }

        private void UpdateOldFunctionIds()
        {
            _oldFunctionIds = ExistingFunctions().Select(f => f.Id).ToList();
        }

        private List<Function> ExistingFunctions()
        {
            return _root.Areas.SelectMany(a => a.Functions).ToList();
        }

        private List<Guid> DeletedFunctionIds()
        {
            return _oldFunctionIds.Except(ExistingFunctions().Select(f => f.Id)).ToList();
        }

        public void Register(Root root)
        {
            _root = root;
        }

        public void Register(PluginModule module)
        {
            _module = module;
        }
    }
}
