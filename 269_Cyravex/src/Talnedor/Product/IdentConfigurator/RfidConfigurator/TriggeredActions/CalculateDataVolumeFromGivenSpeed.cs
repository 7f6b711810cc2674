/*
 * Derives read and write data volumes from a speed the user entered and writes the results back
 * into the option graph. Execute first reads the given-data selector and the speed option. Unless
 * the selector names the speed target and a speed is set, it zeroes both volume results and stops.
 * Otherwise it takes shared lx and memory-size values plus separate read and write k and byte-time
 * values. It runs FieldDataCalculator.DataVolumeFromSpeed once for each direction and stores each
 * result's ResValue, ProcessingTime and Value.
 */
using System.Collections.Generic;
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Talnedor.Product.IdentConfigurator.Core;
using Cyravex.Talnedor.Product.IdentConfigurator.Helper;

namespace Cyravex.Talnedor.Product.IdentConfigurator.RfidConfigurator.TriggeredActions
{
    internal class CalculateDataVolumeFromGivenSpeed :
        IdentTriggeredActionBase
    {
        /// <summary>
        /// One calculator, created in the constructor, serves both the read and the write
        /// computation on every Execute call.
        /// </summary>
        private readonly FieldDataCalculator _calculator;

        public CalculateDataVolumeFromGivenSpeed(ServiceWrapper serviceWrapper, IModelInitializer modelInitializer) : base(
            serviceWrapper, modelInitializer)
        {
            _calculator = new FieldDataCalculator();
        }

        /// <summary>
        /// Declares the ReaderMlfb, TransponderMlfb, SelectedTarget and Speed option names as this
        /// action's triggers.
        /// </summary>
        public override IEnumerable<string> Triggers
        {
            get
            {
                yield return "ReaderMlfb";
                yield return "TransponderMlfb";
                yield return "SelectedTarget";
                yield return "Speed";
            }
        }

        public override void Execute(IGraph model,
            IEnumerable<UserSelectionConfiguratorBusinessObject> changedOptions)
        {
            var givenData = model.GetGivenDataOption();
            var speed = model.GetSpeedOption();
            var processTimeRead = model.GetProcessingTimeReadOption();
            var processTimeWrite = model.GetProcessingTimeWriteOption();
            var dataVolumeReadResult = model.GetReadDataOption();
            var dataVolumeWriteResult = model.GetWriteDataOption();
            var nReadRes = model.GetnResReadOption();
            var nWriteRes = model.GetnResWriteOption();
            // On this early return only the two volume results are reset to 0. The nRes and
            // processing-time options keep their previous values.
            if (!givenData.ValueIsEqualTo("RfidConfigurator.FieldData.Target.Speed") || !speed.HasValue)
            {
                dataVolumeReadResult.Value = 0;
                dataVolumeWriteResult.Value = 0;
                return;
            }

            var lx = model.GetLxOption().Value;
            var kRead = model.GetKReadOption().Value;
            var kWrite = model.GetKWriteOption().Value;
            var tByteRead = model.GetTbyteReadOption().Value;
            var tByteWrite = model.GetTbyteWriteOption().Value;
            var memSize = model.GetMemsizeOption().Value;

            // Despite its name, this variable holds the speed value, which is the input to both
            // calculations.
            var dataVolume = model.GetSpeedOption().Value;
            var readDataPerAnt = _calculator.DataVolumeFromSpeed(dataVolume, memSize, lx, kRead, tByteRead);
            // The write pass reuses speed, memSize and lx, and differs from the read pass only in
            // kWrite and tByteWrite.
            var writeDataPerAnt = _calculator.DataVolumeFromSpeed(dataVolume, memSize, lx, kWrite, tByteWrite);

            // Each result object supplies three outputs, copied per direction into the nRes,
            // processing-time and data-volume options.
            nReadRes.Value = readDataPerAnt.ResValue;
            nWriteRes.Value = writeDataPerAnt.ResValue;
            processTimeRead.Value = readDataPerAnt.ProcessingTime;
            processTimeWrite.Value = writeDataPerAnt.ProcessingTime;
            dataVolumeReadResult.Value = readDataPerAnt.Value;
            dataVolumeWriteResult.Value = writeDataPerAnt.Value;
        }
    }
}
