using System;
using System.Collections.Generic;
using Desktop.Common.UI.Printing.OverrideProviders;
using Cyravex.Plugin;
using Desktop.Load.PlugIn.Types;

namespace Desktop.Load.UI.Printing.LoadCharacteristic
{
    public class LoadCharacteristicDevicePropertiesProvider : DevicePropertiesReportProvider
    {
        public override string TemplatePath => BuildTemplatePath("Templates\\LoadCharacteristicDeviceProperties.dll");
        public override string ContentName => "LoadCharacteristicDevicePropertiesData";
        public override Guid TypeId => LoadCharacteristicDeviceType.SizerDeviceTypeId;

        /// <summary>
        /// The section is preselected in the print dialog whatever the sources are, even when there
        /// are none.
        /// </summary>
        public override bool IsDefaultSelected(IEnumerable<IReadOnlyAccessor> sources)
        {
            return true;
        }

        /// <summary>
        /// Position of this section among the other print dialog entries.
        /// </summary>
        public override int Sorting => 122; 
        public override string TextId => "ID_PrintDialog_LoadCharacteristics";
    }
}
