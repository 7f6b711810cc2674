/*
 * Selects UL main switches from the 3LD5 range. SelectDevice checks the input, fixes the
 * order-number search space, keeps entries of at most 12 characters and calls SelectMainSwitch3LD.
 * That method rebuilds the FilterHandler criteria and runs SelectMlfbs. Each returned order number
 * becomes a Ul3LDFilterResult through CreateResult. MlfbHandler and FilterHandler are shared state
 * that each call overwrites.
 */
using System.Collections.Generic;
using System.Globalization;
using Siemens.Dalrilin.CableDimensioning.Common;
using Siemens.Dalrilin.CPD.Common;
using Siemens.Dalrilin.PmdDataLib.Common;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds;
using static Siemens.Dalrilin.PmdDataLib.Common.Pmds.Switch3LD;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class UlMainSwitch3LDFilter : MainSwitch3LDFilter
    {

        #region Overrides of BaseDeviceFilter

        public override IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace,
            CultureInfo culture, out DeviceFilterLog filterLog, out IList<string> mlfbResults)
        {
            // Null input or a non-positive rated current throws ArgumentException before any state
            // is touched. Input of another args type gets an empty list.
            if (inputArgs == null || inputArgs.RatedCurrent <= 0)
            {
                throw new System.ArgumentException("RatedCurrent is missing");
            }
            var results = new List<IDeviceFilterResult>();
            mlfbResults = new List<string>();
            filterLog = new DeviceFilterLog(ProductGroup, culture);

            if (inputArgs is MainSwitch3LDFilterInputArgs args)
            {
                // A caller-supplied search space replaces the handler's. Otherwise all order
                // numbers matching ^3LD5.* are loaded through Services.
                if (mlfbSearchSpace != null)
                {
                    MlfbHandler.SearchSpace = mlfbSearchSpace;
                }
                else
                {
                    MlfbHandler.Set(Services, @"^3LD5.*");
                }

                IList<string> searchSpace = new List<string>();
                foreach (var mlfb in MlfbHandler.SearchSpace)
                {
                    // Only order numbers of at most 12 characters stay. Longer ones are dropped
                    // before any criterion is applied.
                    if (mlfb.Length <= 12)
                    {
                        searchSpace.Add(mlfb);
                    }
                }

                MlfbHandler.SearchSpace = searchSpace;
                // The culture-aware log created above is replaced here by the log from
                // SelectMainSwitch3LD, which is built without the culture.
                mlfbResults = SelectMainSwitch3LD(args, culture, out filterLog);
                if (mlfbResults != null)
                {
                    foreach (var mlfb in mlfbResults)
                    {
                        var result = CreateResult(mlfb, inputArgs);
                        results.Add(result);
                    }
                }
            }

            return results;
        }

        public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
        {
            if (!(inputArgs is MainSwitch3LDFilterInputArgs))
            {
                throw new System.ArgumentException($"inputArg has wrong type {inputArgs?.GetType()}");
            }

            // The result is built from the order number alone; the input only decides whether the
            // call is allowed.
            return new Ul3LDFilterResult(mlfb);
        }

        public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
        {
            // The context result wraps the raw input arguments in a UlInfeedFilterResult.
            return new UlInfeedFilterResult(inputArgs);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns an empty list in three cases: null input, a voltage that is not positive, or a
        /// voltage or rated current above the UL limits in DeviceData3LD. Otherwise it returns what
        /// SelectMlfbs yields for the criteria built here.
        /// </summary>
        private IList<string> SelectMainSwitch3LD(MainSwitch3LDFilterInputArgs inputArgs, CultureInfo culture, out DeviceFilterLog filterLog)
        {
            IList<string> mlfbResults = new List<string>();
            filterLog = new DeviceFilterLog(ProductGroup);
            if (inputArgs != null && (int)inputArgs.Voltage > 0)  // sometimes this method is just called with empty inputargs to create an empty result that can be filled by another way (i.e. circuit breaker method)
            {
                // Flags inputs beyond the UL voltage or rated-current limit. The criteria are
                // still built, but the search is skipped.
                bool voltageRlm = (int)inputArgs.Voltage > DeviceData3LD.MaximumVoltageUl ||
                                  inputArgs.RatedCurrent > DeviceData3LD.MaximumRatedCurrentUl;

                // Criteria start from a new list on each call, so nothing added by an earlier
                // selection stays in effect.
                FilterHandler.Filters = new List<IFilterCriteria>();

                // The pole count comes from BaseDeviceData.GetNumberOfPoles and must match
                // exactly, as must the switch type.
                FilterHandler.AddInt(PmdName.NumberOfPoles, PmdCompareCondition.Equal, BaseDeviceData.GetNumberOfPoles(inputArgs.Poles));
                FilterHandler.AddEnum(PmdName.TypeOfSwitch, PmdCompareCondition.Equal, inputArgs.SwitchType);

                // A Grey request matches only grey operators. Any other color, e.g. RedYellow or
                // Black, matches every operator color except Grey.
                if (inputArgs.Color == Color3LD.Grey)
                {
                    FilterHandler.AddEnum(PmdName.ColorOfOperator, PmdCompareCondition.Equal, inputArgs.Color);
                }
                else
                {
                    FilterHandler.AddEnum(PmdName.ColorOfOperator, PmdCompareCondition.NotEqual, Color3LD.Grey);
                }
                // The short-circuit current is rounded up to a whole number before it is
                // compared with the breaking capacity.
                FilterHandler.AddInt(PmdName.ShortCircuitCurrentUl, PmdCompareCondition.GreaterOrEqual, (int)System.Math.Ceiling(inputArgs.Ikmax3Pole));
                // The device must list main-switch use, be fixed-mounted and be flagged as
                // suitable for a main switch.
                FilterHandler.AddEnum(PmdName.Application, PmdCompareCondition.Contains, new List<System.Enum> { Application3LD.MainSwitch, Application3LD.MainSwitch });
                FilterHandler.AddEnum(PmdName.MountingType, PmdCompareCondition.Equal, MountingType3LD.FixedMounted);
                FilterHandler.AddBool(PmdName.SuitableAsMainswitch, PmdCompareCondition.Equal, true);
                // The device's voltage and maximum ambient temperature ratings must reach at least
                // the input voltage and panel temperature.
                FilterHandler.AddInt(PmdName.VoltageUl, PmdCompareCondition.GreaterOrEqual, (int)inputArgs.Voltage);

                FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel);

                // The rated current is rounded up and only the smallest catalogue current that is at
                // least this value is kept, e.g. 37.2 A becomes 38 A.
                FilterHandler.AddInt(PmdName.RatedCurrentUl, PmdCompareCondition.SmallestOfGreaterOrEqual, (int)System.Math.Ceiling(inputArgs.RatedCurrent));


                // if the Voltage or Current is too high, probably no mlfb will be found, therefor dont do it!
                if (!voltageRlm)
                {
                    mlfbResults = SelectMlfbs(ref filterLog, culture);
                }
            }

            return mlfbResults;
        }

        #endregion
    }
}
