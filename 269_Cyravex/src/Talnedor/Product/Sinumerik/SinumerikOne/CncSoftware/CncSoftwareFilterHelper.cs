/*
 * Picks the CNC software items that fit the selected unit. It asks BasicDeviceTypeHelper for the
 * MCU type of model.SelectedPpu and maps that type to a SoftwareType code. It then loads every
 * filter from an embedded JSON resource, drops the filters with another code, and hands the rest,
 * with the model and provider, to CncSoftwareList.
 */
using System.Collections.Generic;
using Cyravex.Talnedor.Product.Sinumerik.Core.Data;
using Cyravex.Talnedor.Product.Sinumerik.Core.Modules.CncSoftware.Structure;
using Cyravex.Talnedor.Product.Sinumerik.Core.Persistence;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.BasicDevice;
using Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.MotionControl.Model;

namespace Cyravex.Talnedor.Product.Sinumerik.SinumerikOne.CncSoftware
{
    internal static class CncSoftwareFilterHelper
    {
        /// <summary>
        /// SoftwareType codes in the filter data: 40 is matched when the MCU type is "PPU", and 41
        /// when it is "NCU".
        /// </summary>
        private const int ValueForPpuInData = 40;
        private const int ValueForNcuInData = 41;

        public static IEnumerable<CncSoftwareItem> GetCncSoftwareItems(IGenericJsonLoader loader, ISinumerikDataProvider provider, FilterSoftwareModelOne model)
        {
            var mcuType = BasicDeviceTypeHelper.GetTypeOfMcu(loader, model.SelectedPpu);
            // Stays 0 for any other MCU type, including null, so only filters whose SoftwareType
            // is 0 survive the RemoveAll below.
            var softwareType = 0;
            if (mcuType == "PPU")
            {
                softwareType = ValueForPpuInData;
            }
            else if (mcuType == "NCU")
            {
                softwareType = ValueForNcuInData;
            }

            var cncSoftwareFilters = loader.LoadItems<CncSoftwareFilter>("Cyravex.Tst.Product.Sinumerik.SinumerikOne.CncSoftware.Structure.CncSoftwareFilters.json");
            // Filters the loaded list in place; for an "NCU" unit, every filter whose SoftwareType
            // is anything other than 41 is removed, 40 included.
            cncSoftwareFilters.RemoveAll(csf => csf.SoftwareType != softwareType);
            return new CncSoftwareList(model, provider, cncSoftwareFilters).Values;
        }
    }
}
