/*
 * Turns IO-Link list view models into IoLinkDevice records and compares them with the modules
 * already placed in the solution graph. ConvertTo numbers devices and articles by their position
 * in the input. GetAddRemoveIoDevices then walks each device and port, looks up the device port
 * and the module in the matching slot, and sorts each article into an addition, a module to
 * remove, both, or neither. The result is an IoDeviceChangeDelta holding the devices that gained
 * new articles and the modules that must go.
 */
using Cyravex.Base.Prism.SelectionTool.BaseModules.IoLinkConfigurator.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.BaseModules.IoLinkConfigurator.ViewModels;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IoLink;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.IoLinkConfigurator.Helper;

public static class IoLinkCalculator
{
    #region Methods

    public static IEnumerable<IoLinkDevice> ConvertTo(IEnumerable<IoLinkListViewModel> ioLinkListDevices)
    {
        // A null input is treated like an empty one and yields an empty sequence.
        var ioLinkDevicesVm = ioLinkListDevices?.ToList() ?? [];
        if (!ioLinkDevicesVm.Any())
            return [];

        var ioLinkDevices = new List<IoLinkDevice>();
        var deviceIndex = 0;
        foreach (var ioLinkListViewModel in ioLinkDevicesVm)
        {
            var articles = new List<IoLinkArticle>();
            var listIndex = 0;
            // IoLinkDevices is assumed set; each item's position in the list becomes its article
            // index, so the third item gets index 2.
            foreach (var ioLinkItemViewModel in ioLinkListViewModel.IoLinkDevices!)
            {
                articles.Add(CreateNewIoLinkArticle(ioLinkItemViewModel, listIndex));
                listIndex++;
            }

            // The device index is the list view model's position, starting at 0.
            var newIoLinkDevice = new IoLinkDevice(deviceIndex, articles);
            ioLinkDevices.Add(newIoLinkDevice);
            deviceIndex++;
        }
        return ioLinkDevices;
    }

    private static Tuple<IoLinkArticle, Module?> CreateIoLinkArticleAndModuleToRemove(IoLinkArticle ioLinkItemViewModel)
    {
        // Used when there is no existing module to compare with: an article with an empty Mlfb is
        // dropped entirely, otherwise it counts as new.
        return string.IsNullOrEmpty(ioLinkItemViewModel.Mlfb)
            ? new Tuple<IoLinkArticle, Module?>(null, null)
            : new Tuple<IoLinkArticle, Module?>(ioLinkItemViewModel, null);
    }

    private static IoLinkArticle CreateNewIoLinkArticle(IoLinkItemViewModel ioLinkItemDevice, int listIndex)
    {
        // Missing accessories become an empty sequence, so the article is built with an empty list
        // rather than null.
        var accessories = ioLinkItemDevice.Accessories ?? Enumerable.Empty<string>();
        return new IoLinkArticle(ioLinkItemDevice.ChosenItem, accessories, listIndex);
    }

    public static IoDeviceChangeDelta GetAddRemoveIoDevices(IEnumerable<IoLinkDevice> ioLinkDevices,
        IEnumerable<Tuple<Device, int>> devicePorts, ISolutionGraph solutionGraph)
    {
        var result = new IoDeviceChangeDelta();
        var itemList = ioLinkDevices.ToList();
        if (!itemList.Any()) return result;

        var devicePortList = devicePorts.ToList();

        for (var deviceViewModelIndex = 0; deviceViewModelIndex < itemList.Count; deviceViewModelIndex++)
        {
            var newDevices = new List<IoLinkArticle>();
            // Looked up by device position; a null port makes every article of this device count
            // as new.
            var devicePort = IoLinkBusinessHelper.GetDevicePort(deviceViewModelIndex, devicePortList);
            var deviceViewModel = itemList[deviceViewModelIndex];

            var ports = deviceViewModel.IoLinkArticles.ToList();

            for (var portIndex = 0; portIndex < ports.Count; portIndex++)
            {
                var ioLinkItemVm = ports[portIndex];
                // The port index is passed as the slot position, so port 0 is compared with the
                // first module in the device's slots.
                var compareResult = GetIoLinkArticleAndModuleToRemove(ioLinkItemVm, portIndex, devicePort, solutionGraph);

                if (compareResult.Item1 != null)
                    newDevices.Add(compareResult.Item1);

                if (compareResult.Item2 != null)
                    result.AddArticleToRemove(compareResult.Item2);
            }

            // Devices whose ports produced no new articles are left out of DevicesToAdd, but their
            // removals above still count.
            if (newDevices.Any())
                result.AddDevice(new IoLinkDevice(deviceViewModelIndex, newDevices));
        }

        return result;
    }

    /// <summary>
    /// Compares the new IoLinkItemViewModel with the existing module, if they are different the IoLinkItemViewModel or module will be returned
    /// </summary>
    /// <param name="ioLinkArticle">The io link item to compare with the existing module</param>
    /// <param name="devicePort">The device the modules should be retrieved from</param>
    /// <param name="solutionGraph">The <see cref="ISolutionGraph"/> needed to get associated modules</param>
    /// <param name="deviceViewModelIndex">The index of the device originating from the device viewmodel</param>
    /// <returns>
    /// If ioLinkArticleViewModel has the same item as existingModule:
    /// Tuple(<see langword="null" />, <see langword="null" />)<br />
    /// If ioLinkItemViewModel is "a New IoLinkItemViewModel":
    /// Tuple(<paramref name="ioLinkArticle" />, <see langword="null" />, )<br />
    /// If ioLinkArticleViewModel has different IoLinkItem than existing module:
    /// Tuple(<paramref name="ioLinkArticle" />, existingModule)
    /// </returns>
    private static Tuple<IoLinkArticle, Module?> GetIoLinkArticleAndModuleToRemove(IoLinkArticle ioLinkArticle,
        int deviceViewModelIndex, Tuple<Device, int>? devicePort, ISolutionGraph solutionGraph)
    {
        if (devicePort == null) return CreateIoLinkArticleAndModuleToRemove(ioLinkArticle);

        var ioModules = IoLinkBusinessHelper.GetModulesInSlots(devicePort.Item1, solutionGraph);

        // A port beyond the last occupied slot has nothing to compare against, e.g. port 3 when
        // there are two modules.
        if (deviceViewModelIndex > (ioModules.Count - 1)) return CreateIoLinkArticleAndModuleToRemove(ioLinkArticle);
        var existingIoLinkItem = ioModules[deviceViewModelIndex];

        if (existingIoLinkItem == null) return CreateIoLinkArticleAndModuleToRemove(ioLinkArticle);
        // Example: existing module Mlfb A and article Mlfb B give (B, A); an article with an empty
        // Mlfb gives (null, A), a pure removal; matching Mlfb A falls through to (null, null).
        if (existingIoLinkItem.Mlfb != ioLinkArticle.Mlfb)
            return string.IsNullOrEmpty(ioLinkArticle.Mlfb)
                ? new Tuple<IoLinkArticle, Module?>(null, existingIoLinkItem)
                : new Tuple<IoLinkArticle, Module?>(ioLinkArticle, existingIoLinkItem);

        return new Tuple<IoLinkArticle, Module?>(null, null);
    }

    #endregion Methods
}
