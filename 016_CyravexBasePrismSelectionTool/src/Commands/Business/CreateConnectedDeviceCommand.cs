/*
 * Opens the configurator for a device of DeviceType connected to SourceDevice, creating and
 * connecting one when none exists. If an existing connection leads to such a device,
 * ExecuteInternal records it in _targetDevice and returns a bare transaction. Otherwise it sets
 * Target to SourceDevice's parent project and defers to CreateDeviceCommand. That path calls
 * OnDeviceCreated, which adds the optional ArticleMlfb, connects SourceDevice to the new device
 * and records it. ActionAfterTransactionContextAction then navigates to _targetDevice.
 */
using System;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Helpers;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Helper;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Transaction;
using JetBrains.Annotations;

namespace Cyravex.Base.Prism.SelectionTool.Commands.Business
{
    public class CreateConnectedDeviceCommand : CreateDeviceCommand
    {
        /// <summary>
        /// Set on both execute paths: to the connected device found, or to the newly created
        /// device.
        /// </summary>
        private Device _targetDevice;

        public CreateConnectedDeviceCommand(String deviceType)
        {
            DeviceType = deviceType;
        }

        protected override string CommandActionContext
        {
            get { return "create device of type '" + DeviceType + "' and switch to its configurator"; }
        }
        
        [CanBeNull]
        public Device SourceDevice { get; set; }

        [CanBeNull]
        public string ArticleMlfb { get; set; }

        protected override void ActionAfterTransactionContextAction()
        {   
            // IProductApplicationService is resolved at navigation time rather than stored.
            var productService = ServiceLocator.GetInstance<Windows.SelectionTool.IProductApplicationService>();

            GoToAppModuleHelper.GoToConfigurator(this, _targetDevice, SolutionGraph, productService,
                StateMachineClientBusiness, StateMachineClientApplication);
        }
        
        
        protected override bool CanExecuteInternal(object parameter)
        {       
            return null != SourceDevice;
        }
        
        protected override bool CheckExecuteParameter(object parameter)
        {
            // This override replaces the base checks, so no default-project fallback or device
            // family check runs; Target is assigned in ExecuteInternal instead.
            return null != SourceDevice;
        }


        protected override CommandResult ExecuteInternal(object parameter)
        {
            // Only connections whose Target is a Device with ProductType equal to DeviceType
            // qualify, and the first one found wins.
            var connection = ConnectionHelper.GetConnections(SolutionGraph, SourceDevice, false, connection =>
            {
                var device = connection.Target as Device;
                return device != null && device.ProductType == DeviceType;
            }).FirstOrDefault();
            
            if (null != connection)
            {
                _targetDevice = (Device)connection.Target;
                var transactionContext = new TransactionContext(CommandActionContext);
                return new CommandResult
                {
                    TransactionContext = transactionContext
                };
            }
            
            // Target must be set before the base call, because base ExecuteInternal names and
            // creates the device in Target.
            Target = SolutionGraph.GetParent<Project>(SourceDevice);
            return base.ExecuteInternal(parameter);
        }

        protected override void OnDeviceCreated(IDeviceFactory factory)
        {
            // Guards against a hook call with no created device.
            if (null == CreatedDevice)
                return;

            if (ArticleMlfb != null)
            {
                // The article goes through the same factory that created the device.
                factory.AddArticle(ArticleMlfb);
            }

            var connection = SolutionFactory.CreateConnection();
            // The connection is added with SourceDevice first and the created device second.
            ConnectionHelper.Add(SolutionGraph, connection, SourceDevice, CreatedDevice);
            _targetDevice = CreatedDevice;
        }
    }
}
