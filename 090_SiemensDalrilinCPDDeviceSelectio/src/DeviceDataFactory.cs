/*
 * Turns an order number into the device-data object for its product family. The string overload
 * asks PmdHelper for the product group and switches on it to build the matching BaseDeviceData
 * subclass. The MlfbRegex overload only unwraps the regex object and calls the string overload.
 */
using System;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public static class DeviceDataFactory
    {
        public static BaseDeviceData CreateDeviceData(string mlfb)
        {
            // Null and empty strings are both rejected here, before the product-group lookup runs.
            if (string.IsNullOrEmpty(mlfb))
            {
                throw new ArgumentNullException("mlfb");
            }
            
            var productgroup = Siemens.Dalrilin.PmdDataLib.Common.PmdHelper.GetPmdProductGroup(mlfb);
            
            BaseDeviceData d = null;
            switch (productgroup)
            {
                case PmdDataLib.Common.PmdProductGroup.Pmd3LD:
                    d = new DeviceData3LD();
                    break;
                case PmdDataLib.Common.PmdProductGroup.Pmd3NA:
                    d = new DeviceData3NA();
                    break;
                case PmdDataLib.Common.PmdProductGroup.Pmd3VA:
                    d = new DeviceData3VA();
                    break;
                case PmdDataLib.Common.PmdProductGroup.Pmd3RV:
                    d = new DeviceData3RV();
                    break;
                // The 3RU, master-table, 3RT and 3KF groups match on purpose but build nothing, so
                // callers get null for them.
                case PmdDataLib.Common.PmdProductGroup.Pmd3RU:
                    break;
                case PmdDataLib.Common.PmdProductGroup.PmdMasterTable:
                    break;
                case PmdDataLib.Common.PmdProductGroup.Pmd3RT:
                    break;
                case PmdDataLib.Common.PmdProductGroup.Pmd3KF:
                    break;
                case PmdDataLib.Common.PmdProductGroup.Pmd5SY:
                    d = new DeviceData5SY();
                    break;
                case PmdDataLib.Common.PmdProductGroup.Pmd5SU:
                    d = new DeviceData5SU();
                    break;
                case PmdDataLib.Common.PmdProductGroup.PmdET200SPStarter:
                    d = new DeviceDataET200SPStarter();
                    break;

            }
            // Null is returned for any product group without a case above as well as for the four
            // empty cases, so callers must check the result.
            return d;
        }

        public static BaseDeviceData CreateDeviceData(Siemens.Dalrilin.CPD.Common.MlfbRegex mlfbRegex)
        {
            if (mlfbRegex == null)
            {
                throw new ArgumentNullException("mlfbRegex");
            }
            // Passes the undashed form without terminals, which is the form the string overload's
            // product-group lookup receives.
            return CreateDeviceData(mlfbRegex.UndashedWithoutTerminals);
        }
    }
}
