/*
 * Shared base for the 3LD main-switch filters. It fixes the product group to Pmd3LD and installs a
 * comparer that orders order-number strings by device size first, then by the base string
 * comparison.
 */
using System;
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds.Switch3LD;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public abstract class MainSwitch3LDFilter : BaseDeviceFilter
    {
        protected MainSwitch3LDFilter()
        {
            ProductGroup = PmdProductGroup.Pmd3LD;
            ResultComparer = new ResultComparer3LD();
        }

        protected class ResultComparer3LD : BaseDeviceFilterResultComparer
        {
            #region Overrides of ResultComparer

            /// <summary>
            /// Throws on null on either side. Otherwise the difference of the sizes read by
            /// Size.GetValueFromCpd decides: sizes 2 and 3 give -1, so x sorts first. Only equal
            /// sizes fall back to the base comparison.
            /// </summary>
            public override int Compare(string x, string y)
            {
                if (x == null)
                {
                    throw new ArgumentNullException(nameof(x));
                }
                if (y == null)
                {
                    throw new ArgumentNullException(nameof(y));
                }

                // compare by size
                Size.GetValueFromCpd(x, out int xBestsize);
                Size.GetValueFromCpd(y, out int ybestsize);

                int returnvalue = xBestsize - ybestsize;

                //if same size compare by name
                if (returnvalue == 0)
                {
                    returnvalue = base.Compare(x, y);
                }
                return returnvalue;
            }
            #endregion
        }
    }
}
