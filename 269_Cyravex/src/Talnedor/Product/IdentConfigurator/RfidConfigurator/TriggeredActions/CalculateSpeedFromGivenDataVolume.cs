/*
 * Derives read and write speeds from a data volume the user entered and writes the results back
 * into the option graph. Execute checks that the given-data selector names the data-volume target
 * and that a volume is set. If not, it zeroes both speed results and stops. Otherwise it takes
 * shared lx and memory-size values plus separate read and write k and byte-time values. It runs
 * FieldDataCalculator.SpeedFromDataVolume once for each direction and stores each result's
 * ResValue, ProcessingTime and Value.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class CalculateSpeedFromGivenDataVolume :
        IdentTriggeredActionBase
    {
        /// <summary>
        /// One calculator, created in the constructor, serves both the read and the write
        /// computation on every Execute call.
        /// </summary>
        private readonly FieldDataCalculator _calculator;

        public CalculateSpeedFromGivenDataVolume(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(
            serviceWrapper, modelInitializer)
        {
            _calculator = new FieldDataCalculator();
        }

        /// <summary>
        /// Declares the ReaderMlfb, TransponderMlfb, SelectedTarget and DataVolume option names as
        /// this action's triggers.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ReaderMlfb";
                yield return "TransponderMlfb";
                yield return "SelectedTarget";
                yield return "DataVolume";
            }
        }

        public override void Execute(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var givenData = model.GetGivenDataOption();
            var dataVolume = model.GetDataVolumeOption();
            var processTimeRead = model.GetProcessingTimeReadOption();
            var processTimeWrite = model.GetProcessingTimeWriteOption();
            var readSpeed = model.GetReadSpeedOption();
            var writeSpeed = model.GetWriteSpeedOption();
            // The nRes variables here hold the vRes options, which receive the ResValue of each
            // speed result.
            var nReadRes = model.GetvResReadOption();
            var nWriteRes = model.GetvResWriteOption();
            // On this early return only the two speed results are reset to 0. The vRes and
            // processing-time options keep their previous values.
            if (!givenData.ValueIsEqualTo("RfidConfigurator.FieldData.Target.DataVolume") || !dataVolume.HasValue)
            {
                readSpeed.Value = 0;
                writeSpeed.Value = 0;
                return;
            }

            var lx = model.GetLxOption().Value;
            var kRead = model.GetKReadOption().Value;
            var kWrite = model.GetKWriteOption().Value;
            var tByteRead = model.GetTbyteReadOption().Value;
            var tByteWrite = model.GetTbyteWriteOption().Value;
            var memSize = model.GetMemsizeOption().Value;

            // This reads the same data-volume option already fetched above, now taking its value
            // as the input to both calculations.
            var dataVol = model.GetDataVolumeOption().Value;
            var readSpeedResult = _calculator.SpeedFromDataVolume(dataVol, memSize, lx, kRead, tByteRead);
            // The write pass reuses dataVol, memSize and lx, and differs from the read pass only
            // in kWrite and tByteWrite.
            var writeSpeedResult = _calculator.SpeedFromDataVolume(dataVol, memSize, lx, kWrite, tByteWrite);

            nReadRes.Value = readSpeedResult.ResValue;
            nWriteRes.Value = writeSpeedResult.ResValue;
            processTimeRead.Value = readSpeedResult.ProcessingTime;
            processTimeWrite.Value = writeSpeedResult.ProcessingTime;
            readSpeed.Value = readSpeedResult.Value;
            writeSpeed.Value = writeSpeedResult.Value;
        }
    }
}
