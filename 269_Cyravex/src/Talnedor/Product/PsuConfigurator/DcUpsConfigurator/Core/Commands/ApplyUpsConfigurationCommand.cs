/*
 * Writes a configurator result into a device inside a business command. CheckExecuteParameter
 * rejects a missing Device or ConfiguratorResult. ExecuteInternal first moves the device's
 * unplugged modules to the currently selected device, unless that device has type SitopSystem. It
 * then removes every article from Device, adds the main module and writes the configuration type,
 * buffer time and recharge time properties. A battery, when present, goes under the main module.
 * The changed objects are returned as facts.
 */
using System.Collections.Generic;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Transaction;
using Model = Cyravex.Business.SelectionTool.Model;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Commands;

/// <summary>
/// Apply the configuration by adding/removing artilces and writing device properties to the selected device
/// </summary>
class ApplyUpsConfigurationCommand : BusinessCommand
{
	public Model.Device Device { get; set; }
	public ConfiguratorResult ConfiguratorResult { get; set; }


    /// <inheritdoc />
    protected override string CommandActionContext => nameof(ApplyUpsConfigurationCommand);

	/// <inheritdoc />
	protected override void ActionAfterTransactionContextAction()
	{
		// no action
	}

	/// <inheritdoc />
	protected override bool CanExecuteInternal(object parameter)
	{
		return true;
	}

	/// <inheritdoc />
	protected override bool CheckExecuteParameter(object parameter)
	{
		// A missing parameter throws a CommandException rather than returning false.
		if (Device == null)
		{
			throw new CommandException("Device is not set as command parameter");
		}
		if (ConfiguratorResult == null)
		{
			throw new CommandException("ConfiguratorResult is not set as command parameter");
		}

		return true;
	}

	/// <inheritdoc />
	protected override CommandResult ExecuteInternal(object parameter)
	{
        //completely replace old DC device with new DC device
        Model.Device selectedDevice = StateMachineClientBusiness.GetSelectedDevice();
        if (selectedDevice != null && selectedDevice.DeviceTypeId != "SitopSystem")
        {				
			// The modules are moved before the removal below; otherwise they would be deleted
			// along with the device's other articles.
			Device.GetArticlesUnplugged<Model.Module>(SolutionGraph).ToList().ForEach(article =>
			{
                SolutionGraph.UnPlug(article);
				SolutionGraph.Plug(selectedDevice, article);
			});
        }

        // ToList takes a snapshot, so removing from SolutionGraph does not disturb the
        // enumeration.
        var articlesToRemove = Device.GetArticlesAll<Model.Article>(SolutionGraph).ToList();
		SolutionGraph.Remove(articlesToRemove);
		Device.Add(ConfiguratorResult.MainModule, SolutionGraph);
		Device.SetProperty("UpsProperties.ConfigurationType", ConfiguratorResult.ConfigurationType);
		Device.SetProperty("UpsProperties.ConfiguredBufferTime", ConfiguratorResult.BufferTime.AsInt());
		Device.SetProperty("UpsProperties.ConfiguredRechargeTime", ConfiguratorResult.RechargeTime.AsInt());
		TransactionContext transactionContext = new("text");
		var facts = new List<Model.Identifiable> { Device, ConfiguratorResult.MainModule };
		if (ConfiguratorResult.Battery != null)
		{
			// The battery is attached to the main module, not directly to Device.
			ConfiguratorResult.MainModule.Add(ConfiguratorResult.Battery, SolutionGraph);
			facts.Add(ConfiguratorResult.Battery);
		}

		return new CommandResult
		{
			Facts = facts.ToArray(),
			TransactionContext = transactionContext
		};
	}
}
