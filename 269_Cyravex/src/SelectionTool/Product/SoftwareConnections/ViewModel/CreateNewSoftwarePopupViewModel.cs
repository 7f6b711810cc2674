/*
 * Shows the software that can still be connected to one device as a checkable list, keeps at most
 * one entry checked, and on apply turns the checked entry into a single add-connection command.
 * The constructor resolves the solution graph, product service and statistics service before it
 * builds the list, because CreateSoftwareList and later OnApplyChangesExecute read them.
 * NewSoftwares is the shared state. The checkbox handler enforces single selection on it, the
 * apply command's can-execute reads it, and the execute step walks it to build the command, record
 * a statistics event and close the popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.BaseModules.SoftwareForHardware.Core;
using Cyravex.Base.Services;
using static Cyravex.Business.GlobalConstants;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.Specific.DeviceCreation;
using Cyravex.ComponentModel;
using Cyravex.ServiceLocation;
using Cyravex.SelectionTool.Product.SoftwareConnections.Model;
using Cyravex.Windows.Prism.Popup;
using Microsoft.Practices.Prism.Commands;

namespace Cyravex.SelectionTool.Product.SoftwareConnections.ViewModel
{
    public class CreateNewSoftwarePopupViewModel : BasePopupViewModel
    {
        /// <summary>
        /// The device the new software connections are added to; on apply it is also used to look
        /// up its parent project.
        /// </summary>
        private readonly Device _device;
        private readonly ISolutionGraph _solutionGraph;
        private readonly IStatisticsService _statisticsService;
        private readonly IProductService _productService;

        public CreateNewSoftwarePopupViewModel(string softwareSelectorType, Device device, string addConnectionTextId)
        {
            SoftwareSelectorType = softwareSelectorType;
            _device = device;
            NewConnectionsTextId = addConnectionTextId;

            ApplyChangesCommand = new DelegateCommand(OnApplyChangesExecute, OnApplyChangesCanExecute);

            _solutionGraph = ServiceLocator.Current.GetInstance<ISolutionGraph>();
            _productService = ServiceLocator.Current.GetInstance<IProductService>();
            _statisticsService = ServiceLocator.Current.GetInstance<IStatisticsService>();

            CreateSoftwareList();
        }

        public DelegateCommand ApplyChangesCommand { get; }

        public string NewConnectionsTextId { get; }

        public List<NewSoftwareViewModel> NewSoftwares { get; private set; }

        public string SoftwareSelectorType { get; }

        /// <summary>
        /// Entries whose CanBeCreate is false are dropped before any view models are made. An entry
        /// with a null or empty Mlfb gets the one-argument constructor, so its Mlfb stays null and
        /// its display text falls back to the device type. Each entry is then subscribed, so
        /// checking it updates the selection and the apply button.
        /// </summary>
        private void CreateSoftwareList()
        {
            var possibleSoftwares = SoftwareConnectionsHelper.GetPossibleNewSoftwareConnections(
                SoftwareSelectorType, _device, _solutionGraph, _productService);

            possibleSoftwares = possibleSoftwares.Where(info => info.CanBeCreate);

            NewSoftwares =
                possibleSoftwares
                    .Select(newSoftwareConnection =>
                        string.IsNullOrEmpty(newSoftwareConnection.Mlfb)
                            ? new NewSoftwareViewModel(newSoftwareConnection.Software)
                            : new NewSoftwareViewModel(newSoftwareConnection.Software, newSoftwareConnection.Mlfb))
                    .ToList();

            foreach (var newSoftware in NewSoftwares)
            {
                newSoftware.IsCheckedChanged += OnNewSoftwareIsCheckedChanged;
            }
        }

        /// <summary>
        /// The apply button is enabled only while at least one entry is checked; an empty list
        /// keeps it disabled.
        /// </summary>
        private bool OnApplyChangesCanExecute()
        {
            return NewSoftwares.Any(item => item.IsChecked);
        }

        private void OnApplyChangesExecute()
        {
            var createOrUpdateSoftwareDeviceCommand = new CreateOrUpdateSoftwareDeviceCommand();
            var project = _solutionGraph.GetParent<Project>(_device);

            // Ends up holding the DeviceType of the last checked entry. Because the checkbox
            // handler allows only one checked entry, this is that entry's type, and it stays null
            // if none is checked.
            string deviceTypes = null;

            foreach (NewSoftwareViewModel software in NewSoftwares)
            {
                if (software.IsChecked)
                {
                    deviceTypes = software.DeviceType;

                    // Both branches add an Add action with the same connection type. The only
                    // difference is that an entry with an Mlfb passes it as an extra argument.
                    if (!string.IsNullOrEmpty(software.Mlfb))
                    {
                        var connectionType =
                            SoftwareSelectorHelper.GetConnectionType(SoftwareSelectorType, software.DeviceType);
                      
                        var softwareDeviceMetaInfos = new SoftwareDeviceMetaInfos(
                            project, 
                            _device,
                            software.DeviceType,
                            null,
                            SoftwareDeviceMetaInfos.Actions.Add,
                            connectionType,
                            software.Mlfb);

                        createOrUpdateSoftwareDeviceCommand.SoftwareDeviceMetaInfos.Add(softwareDeviceMetaInfos);
                    }
                    else
                    {
                        var connectionType =
                            SoftwareSelectorHelper.GetConnectionType(SoftwareSelectorType, software.DeviceType);

                        var softwareDeviceMetaInfos = new SoftwareDeviceMetaInfos(
                            project,
                            _device,
                            software.DeviceType,
                            null,
                            SoftwareDeviceMetaInfos.Actions.Add,
                            connectionType);

                        createOrUpdateSoftwareDeviceCommand.SoftwareDeviceMetaInfos.Add(softwareDeviceMetaInfos);
                    }
                }
            }

            // All collected infos are applied in one command execution, before the statistics
            // event is recorded and the popup closes with Finished.
            createOrUpdateSoftwareDeviceCommand.Execute(null);

            var data = new Dictionary<string, string>
            {
                {"DeviceTypeId", deviceTypes }
            };
            _statisticsService.RecordAsync(StatisticsEventIds.ProductEntry_Software_ConnectionAdded, data);
            ClosePopup(PopupCloseStates.Finished);
        }

        private void OnNewSoftwareIsCheckedChanged(NewSoftwareViewModel sender, bool isChecked)
        {
            if (isChecked)
            {
                // Single selection: if the user checks B while A is checked, the count is 2, so A
                // is set to false. A's setter fires this handler again with false, which only
                // refreshes the apply button. Unchecking an entry skips this block.
                if (NewSoftwares.Count(item => item.IsChecked) > 1)
                {
                    foreach (NewSoftwareViewModel newSoftware in NewSoftwares)
                    {
                        if (!ReferenceEquals(newSoftware, sender))
                        {
                            if (newSoftware.IsChecked)
                            {
                                newSoftware.IsChecked = false;
                            }
                        }
                    }
                }
            }
            // Runs for both checking and unchecking, so the apply button follows the current
            // selection.
            ApplyChangesCommand.RaiseCanExecuteChanged();
        }


    }
}
