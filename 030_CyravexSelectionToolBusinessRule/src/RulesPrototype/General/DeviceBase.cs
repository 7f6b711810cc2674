/*
 * Base class for rule-facing device wrappers: it holds one model device and gives derived classes
 * access to the rule engine's services through the service wrapper. The product, adapter, graph
 * and calculation services are fetched from the wrapper on each access rather than stored. The
 * calculation service is chosen by the device's type id. Equality and hashing follow the wrapped
 * device, so two wrappers of the same concrete type around equal devices compare equal.
 */
using Model = Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.General.RackDevice;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.General
{
    [ExcludeFromCodeCoverage]
    internal abstract class DeviceBase : IBusinessObject
    {
        private readonly IRuleEngineServiceWrapper _ruleEngineServiceWrapper;

        protected DeviceBase(Model.Device device, IRuleEngineServiceWrapper ruleEngineServiceWrapper)
        {
            Device = device;
            _ruleEngineServiceWrapper = ruleEngineServiceWrapper;
        }

        /// <summary>
        /// Resolved anew on each access and keyed by Device.DeviceTypeId, so a derived class always
        /// gets the service for its own device's type.
        /// </summary>
        protected ICalculationService CalculationService => _ruleEngineServiceWrapper.GetCalculationService(Device.DeviceTypeId);

        protected Model.Device Device { get; }

        protected IProductService ProductService => _ruleEngineServiceWrapper.ProductService;

        protected ISolutionAdapter SolutionAdapter => _ruleEngineServiceWrapper.SolutionAdapter;

        protected ISolutionGraph SolutionGraph => _ruleEngineServiceWrapper.SolutionGraph;

        public override bool Equals(object obj) => obj is IBusinessObject other && Equals(other);

        /// <summary>
        /// Hashes the wrapped device, consistent with Equals comparing wrapped devices.
        /// </summary>
        public override int GetHashCode() => Device.GetHashCode();

        protected IModule ToModule(Model.Module module) => SolutionAdapter.CreateModule(module);

        protected IPluggedModule ToPluggedModule(Model.Module module) => SolutionAdapter.CreatePluggedModule(module);

        protected IRack ToRack(Model.Rack rack)
        {
            // A null model rack is mapped to the adapter's null rack, so callers always receive an
            // IRack object rather than a null reference.
            return rack == null ? SolutionAdapter.CreateNullRack() : SolutionAdapter.CreateRack(rack);
        }

        public Identifiable Identifiable => Device;
        public bool Equals(IBusinessObject other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Both the runtime type and the device must match, so two different wrapper subclasses
            // around the same device are not equal.
            return other is DeviceBase otherDeviceBase
                   && GetType() == other.GetType() 
                   && Device.Equals(otherDeviceBase.Device);
        }
    }
}
