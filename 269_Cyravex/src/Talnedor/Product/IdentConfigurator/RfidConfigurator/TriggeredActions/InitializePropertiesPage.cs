/*
 * Sets up the RFID properties page each time the RfidConfigurator trigger fires. It fills the
 * transponder size and temperature choices from constant lists and bounds read distance and memory
 * by the largest values over all transponder–reader tuples. It then hides every option it touches
 * and shows groups of them according to the current device's type. With no current device
 * everything stays hidden.
 */
using Cyravex.Business;
using Cyravex.Business.SelectionTool;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Collections;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;
using System.Collections.Generic;
using System.Linq;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class InitializePropertiesPage : IdentTriggeredActionBase
    {
        public override IEnumerable<string> Triggers { get; } = "RfidConfigurator".Yield();

        public InitializePropertiesPage(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(serviceWrapper, modelInitializer)
        {
        }

        public override void Execute(IGraph model, IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {

            var transponderSizeOption = RfidStructureHelper.GetTransponderSizeOption(model);
            SetAvailableValuesAndTrySelectValue(transponderSizeOption, RfidConstantLists.TransponderSizes);

            var transponderTemperatureOption = RfidStructureHelper.GetTransponderTemperatureOption(model);
            SetAvailableValuesAndTrySelectValue(transponderTemperatureOption, RfidConstantLists.TransponderTemperatures);

            // read distance
            var readDistanceOption = RfidStructureHelper.GetReadDistanceOption(model);
            // The bound is the largest maximum read distance over all transponder–reader tuples,
            // so the option admits any distance that some pair reaches.
            readDistanceOption.MaxValue = ServiceWrapper.GetTransponderReaderTuples().Max(tuple => tuple.MaxReadDistance);

            //memory
            var memoryMaxValue = RfidStructureHelper.GetTransponderMemoryOption(model);
            // GetMemory runs once per tuple and reads the TransponderMemory integer of that
            // tuple's transponder. For example, values 64, 2000 and 112 give a bound of 2000.
            memoryMaxValue.MaxValue = ServiceWrapper.GetTransponderReaderTuples().Max(GetMemory);

            // multitag 
            var readerEzZoneOption = RfidStructureHelper.GetReaderExZoneOption(model);
            var transponderEzZoneOption = RfidStructureHelper.GetTransponderExZoneOption(model);
            var multitagModeOption = RfidStructureHelper.GetMultitagModeOption(model);
            var readerDistanceOption = RfidStructureHelper.GetReadDistanceOption(model);

            // Everything is hidden first because the code below only ever turns visibility on.
            // Without this, options shown for a previous device would stay visible after switching
            // devices or clearing the selection.
            readerEzZoneOption.Visible = false;
            transponderEzZoneOption.Visible = false;
            multitagModeOption.Visible = false;
            readerDistanceOption.Visible = false;
            memoryMaxValue.Visible = false;

            transponderSizeOption.Visible = false;
            transponderTemperatureOption.Visible = false;


            // no options should be visible if no devices selected
            if (null == ServiceWrapper.CurrentDevice)
            {
                return;
            }

            // depending on whether a reader, a transponder or the plant configuration is selected, the matching options are displayed.
            var readerSelected = ServiceWrapper.CurrentDevice.DeviceTypeId == "RfidSystems"
                || ServiceWrapper.CurrentDevice.DeviceTypeId == "IdentPlantConfiguration";

            // A plant configuration sets both flags, so it shows the union of the reader and
            // transponder groups.
            var transponderSelected = ServiceWrapper.CurrentDevice.DeviceTypeId == "IdentTransponder"
                || ServiceWrapper.CurrentDevice.DeviceTypeId == "IdentPlantConfiguration";

            if (readerSelected)
            {
                readerEzZoneOption.Visible = true;
                readerDistanceOption.Visible = true;
                multitagModeOption.Visible = true;
                // The transponder ex-zone option appears for a reader as well as for a
                // transponder.
                transponderEzZoneOption.Visible = true;
            }

            if (transponderSelected)
            {
                transponderEzZoneOption.Visible = true;
                readerDistanceOption.Visible = true;
                memoryMaxValue.Visible = true;

                transponderSizeOption.Visible = true;
                transponderTemperatureOption.Visible = true;

            }
        }

        /// <summary>
        /// Reads one integer property of the tuple's TransponderMlfb through the service wrapper;
        /// it serves as the selector for the memory bound.
        /// </summary>
        private int GetMemory(ValueObjects.TransponderReaderTuple tuple)
        {
            return ServiceWrapper.GetIntPropertyValue(tuple.TransponderMlfb, "TransponderMemory");
        }
    }
}
