/*
 * Creates a batch of devices in Target from the entries in Devices, making each entry DeviceCount
 * times. For each copy, CreateDeviceWithArticles names the device and adds it to the project. It
 * stores the entry's graph path values on a self-association and then adds the entry's articles,
 * grouped by MLFB. ExecuteInternal returns every created device as the command's facts, together
 * with a transaction context that pairs a DevicesCreatedMessage and a DevicesRemovedMessage over
 * that same list. CheckExecuteParameter must succeed first: Target set, DeviceType known to the
 * product service, and at least one entry, with every count at least 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands.Exceptions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Messages;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Collections.Generic;
using Cyravex.Transaction;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Modularity;


namespace Cyravex.Base.Prism.SelectionTool.Commands.Business;
public class CreateDevicesWithGraphPathValuesCommand : BusinessCommand
{
    /// <summary>
    /// Name given to the transaction context built in ExecuteInternal.
    /// </summary>
    private const string DeviceCreate = "SGA.DeviceCreate";

    #region Properties
    private IList<DeviceWithGraphPathValues> _devices;
    #endregion 

    #region Public Members

    protected override string CommandActionContext
    {
        get { return $"create device with graphPathValues of type '{DeviceType}'"; }
    }

    /// <summary>
    /// Created as an empty list on first read; callers fill it before execution.
    /// </summary>
    public IList<DeviceWithGraphPathValues> Devices => _devices ??= [];
    public string DeviceType { get; set; }
    public Project Target { get; set; }

    /// <summary>
    /// Overridden with no action, so nothing runs after the transaction context action for this
    /// command.
    /// </summary>
    protected override void ActionAfterTransactionContextAction()
    {
        // intentionally left blank
    }

    /// <summary>
    /// Always executable; invalid input is caught by CheckExecuteParameter, which throws instead of
    /// returning false.
    /// </summary>
    protected override bool CanExecuteInternal(object parameter)
    {
        return true;
    }

    protected override bool CheckExecuteParameter(object parameter)
    {
        if (null == Target)
        {
            throw new CommandException("target not set as command property");
        }

        if (DeviceType == null)
        {
            throw new CommandException("device type not set as command property");
        }

        // A device type for which the product service returns no device family is rejected.
        if (null == ProductService.GetDeviceFamily(DeviceType))
        {
            throw new CommandException($"Unknown device type '{DeviceType}' in create device command.");
        }

        // Rejects an empty list and also any entry with DeviceCount below 1; for example, counts
        // {2, 0} fail even though one entry is valid, and both cases give the same message.
        if (!Devices.Any()
            || Devices.Any(delegate(DeviceWithGraphPathValues device) { return device.DeviceCount < 1; }))
        {
            throw new CommandException("no devices set as command property");
        }

        return true;
    }

    /// <summary>
    /// Returns null when the helper cannot build the article. Otherwise it copies the device's
    /// IsOrder flag, attaches the article to the device in the graph, and only then sets the
    /// article's network interfaces and ports.
    /// </summary>
    private Article CreateArticle(string deviceType, string articleMlfb, Device device)
    {
        var article = SolutionProductHelper.CreateArticle(articleMlfb, ProductService, deviceType);
        if (null == article)
        {
            return null;
        }
        article.IsOrder = device.IsOrder;
        device.Add(article, SolutionGraph);
        SolutionProductHelper.SetNetworkInterfacesAndPortsToArticle(article, SolutionGraph, ProductService);
        return article;
    }

    private Device CreateDevice(Project project, string deviceType, string specialDeviceName)
    {
        // The default name base is the device type's short text in the current culture; a
        // non-empty specialDeviceName replaces it as the base for the final name.
        string median = ProductService.GetTextShort(deviceType, LocaleAppComponent.CurrentCulture);
        string deviceName = BusinessCommandHelper.CreateDeviceName(SolutionGraph, project, median);
        if (!string.IsNullOrEmpty(specialDeviceName))  
        {
            deviceName = BusinessCommandHelper.CreateDeviceName(SolutionGraph, project, specialDeviceName);
        }
        var createdDevice = SolutionFactory.CreateDevice(deviceName, deviceType);
        // The new device is registered in the project here, so the device and its name are already
        // in the graph before any articles are added.
        ProjectHelper.AddDevice(SolutionGraph, project, createdDevice);

        return createdDevice;
    }

    private Device CreateDeviceWithArticles(DeviceWithGraphPathValues additionalInformation)
    {
        var createdDevice = CreateDevice(Target, DeviceType, additionalInformation.DeviceName);
        // Graph path values are stored before any article is added.
        SetGraphPathValues(additionalInformation.GraphPathValues, createdDevice);
        // Identical MLFBs are grouped; for example, ["A", "A", "B"] gives group A with count 2 and
        // group B with count 1.
        foreach (var articleMlfbGroup in additionalInformation.ArticleMlfbs.GroupBy(mlfb => mlfb))
        {
            // An article with network interfaces that have ports is created once per occurrence,
            // so A×2 yields two separate articles, each with its own interfaces; any other article
            // is created once, with ProposedOrderQuantity set to the count.
            if(ProductService.GetNetworkInterfacesWithNetworkPorts(articleMlfbGroup.Key).Any())
            {
                foreach(string singularArticle in Enumerable.Repeat(articleMlfbGroup.Key, articleMlfbGroup.Count())) 
                {
                    CreateArticle(DeviceType, singularArticle, createdDevice);
                }

                continue;
            }

            // CreateArticle returns null when the article cannot be created, and the entry is then
            // skipped.
            var article = CreateArticle(DeviceType, articleMlfbGroup.Key, createdDevice);
            if (null != article)
            {
                article.ProposedOrderQuantity = articleMlfbGroup.Count();
            }
        }

        // ConfigurationIncomplete is set after all articles exist, then the device's last write
        // time is updated.
        createdDevice.SetProperty("ConfigurationIncomplete", additionalInformation.ConfigurationIncomplete, true);
        BusinessCommandHelper.UpdateLastWriteTime(SolutionGraph, createdDevice);

        return createdDevice;
    }


    /// <summary>
    /// Devices are built in list order, with each entry's copies made one after another; for
    /// example, counts 2 and 1 give three devices in the order [e1, e1, e2].
    /// </summary>
    protected override CommandResult ExecuteInternal(object parameter)
    {
        var totallyNewDevices = new List<Device>();

        foreach (DeviceWithGraphPathValues device in Devices)
        {
            for (int i = 0; i < device.DeviceCount; i++) 
            {
                totallyNewDevices.Add(CreateDeviceWithArticles(device));
            }
        }

        var transactionContext = new TransactionContext(DeviceCreate,
            new DevicesCreatedMessage(this, totallyNewDevices),
            new DevicesRemovedMessage(this, totallyNewDevices));

        return new CommandResult {Facts = totallyNewDevices, TransactionContext = transactionContext};
    }

    private void SetGraphPathValues(IEnumerable<KeyValuePair<string, IScalarTypeDictionary<string, object>>> graphPathValues, Device device)
    {
        // A single association from the device to itself holds every graph path value as a
        // property, and it is added to the device only after all values are set.
        var association = SolutionFactory.CreateIdentifiableAssociation(device, device);

        foreach (var extensionValuePair in graphPathValues)
        {
            association.SetProperty(extensionValuePair.Key, extensionValuePair.Value, true);
        }

        device.Add(association, SolutionGraph);
    }

    #endregion 
}
