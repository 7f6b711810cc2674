/*
 * Selects main switch order numbers for IEC input by narrowing a search space, building a fixed
 * set of catalogue filter criteria and running the inherited selection. SelectDevice validates the
 * input and prepares the search space on MlfbHandler, then hands over to SelectMainSwitch3LD,
 * which replaces FilterHandler.Filters and calls SelectMlfbs; CreateResult wraps each resulting
 * string. The search space and the filters live on inherited handlers, so each call overwrites
 * what the previous call left there.
 */
using Cyravex.Shared.Units;
using Siemens.Dalrilin.CPD.Common;

namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    public class IecMainSwitch3LDFilter : MainSwitch3LDFilter
    {
        public override IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, IList<string> mlfbSearchSpace, System.Globalization.CultureInfo culture,
            out DeviceFilterLog filterLog, out IList<string> mlfbResults)
        {
            // Null input and any rated current of zero or below are rejected before any handler
            // state is touched.
            if (inputArgs == null || inputArgs.RatedCurrent <= 0)
            {
                throw new ArgumentException("RatedCurrent is missing");
            }

            var deviceFilterResults = new List<IDeviceFilterResult>();
            mlfbResults = new List<string>();
            filterLog = new DeviceFilterLog(PmdDataLib.Common.PmdProductGroup.Pmd3LD, culture);

            if (inputArgs is MainSwitch3LDFilterInputArgs IecMainSwitch3LDFilterInputArgs)
            {
                if (mlfbSearchSpace != null)
                {
                    // A caller-supplied list is used as it stands; without one, the handler is
                    // filled from the services with entries matching the pattern that starts with
                    // 3LD2.
                    MlfbHandler.SearchSpace = mlfbSearchSpace;
                }
                else
                {
                    MlfbHandler.Set(Services, "^3LD2.*");
                }

                IList<string> filteredList = new List<string>();
                // Keeps only entries of at most 12 characters, e.g. a 12-character string stays
                // and a 13-character one is dropped; the shortened list then becomes the search
                // space the filters run on.
                foreach (var mlfb in MlfbHandler.SearchSpace)
                {
                    if (mlfb.Length <= 12)
                    {
                        filteredList.Add(mlfb);
                    }
                }

                MlfbHandler.SearchSpace = filteredList;

                // The out filterLog is overwritten here by the log SelectMainSwitch3LD creates,
                // which is built without the culture passed in.
                mlfbResults = SelectMainSwitch3LD(IecMainSwitch3LDFilterInputArgs, culture, out filterLog);

                if (mlfbResults != null)
                {
                    foreach (var mlfb in mlfbResults)
                    {
                        var result = CreateResult(mlfb, inputArgs);
                        deviceFilterResults.Add(result);
                    }
                }
            }

            return deviceFilterResults;
        }

        public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
        {
            if (inputArgs is not MainSwitch3LDFilterInputArgs)
            {
                // A null argument also lands here, since the type pattern does not match null, and
                // the message then shows no type name.
                throw new ArgumentException($"inputArg has wrong type {inputArgs?.GetType()}");
            }

            return new Iec3LDFilterResult(mlfb);
        }

        public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
        {
            return new IecInfeedFilterResult(inputArgs);
        }

        private IList<string> SelectMainSwitch3LD(MainSwitch3LDFilterInputArgs inputArgs, System.Globalization.CultureInfo culture, out DeviceFilterLog filterLog)
        {
            IList<string> mlfbResults = new List<string>();
            filterLog = new DeviceFilterLog(PmdDataLib.Common.PmdProductGroup.Pmd3LD);

            // Do not remove this check. If the 3LD is selected prior to this dialog being opened it will always
            // throw an exception without the check.
            if (inputArgs != null && (int)inputArgs.Voltage > 0)
            {
                // When the voltage or the rated current exceeds the IEC maxima, the filters are
                // still set up below but SelectMlfbs is skipped, so the result is an empty list.
                var unSupportedVoltageAndRatedCurrent = (int)inputArgs.Voltage > DeviceData3LD.MaximumVoltageIec || inputArgs.RatedCurrent > DeviceData3LD.MaximumRatedCurrentIec;

                // Set the base filters so they are always there.
                FilterHandler.Filters = new List<IFilterCriteria>();
                const bool invert = false;

                FilterHandler.AddInt(PmdDataLib.Common.PmdName.NumberOfPoles, PmdCompareCondition.Equal, BaseDeviceData.GetNumberOfPoles(inputArgs.Poles), invert);
                FilterHandler.AddEnum(PmdDataLib.Common.PmdName.TypeOfSwitch, PmdCompareCondition.Equal, inputArgs.SwitchType, invert);
                FilterHandler.AddEnum(PmdDataLib.Common.PmdName.ColorOfOperator, PmdCompareCondition.Equal, inputArgs.Color, invert);
                // The short circuit current is rounded up to an integer before comparison.
                FilterHandler.AddInt(PmdDataLib.Common.PmdName.ShortTimeWithstandCurrent, PmdCompareCondition.GreaterOrEqual, (int)Math.Ceiling(inputArgs.Ikmax3Pole), invert);
                FilterHandler.AddEnum(PmdDataLib.Common.PmdName.MountingOfHandle, PmdCompareCondition.Contains, new List<Enum> { MountingOfHandle3LD.FourHole, MountingOfHandle3LD.CenterHole });
                FilterHandler.AddEnum(PmdDataLib.Common.PmdName.Application, PmdCompareCondition.Contains, new List<Enum> { Application3LD.MainSwitch, Application3LD.Switch });
                FilterHandler.AddEnum(PmdDataLib.Common.PmdName.MountingType, PmdCompareCondition.Equal, MountingType3LD.FixedMounted, invert);
                FilterHandler.AddString(PmdDataLib.Common.PmdName.SpecialProductFeatures, PmdCompareCondition.EmptyOrNoDataOrEqual, "");
                FilterHandler.AddBool(PmdDataLib.Common.PmdName.SuitableAsMainswitch, PmdCompareCondition.Equal, true);
                FilterHandler.AddDouble(PmdDataLib.Common.PmdName.VoltageAC, PmdCompareCondition.GreaterOrEqual, (int)inputArgs.Voltage, invert);
                FilterHandler.AddInt(PmdDataLib.Common.PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, inputArgs.TemperatureInsidePanel, invert);
                // The threshold is 15 times the rated current, rounded to an integer; e.g. 16 A
                // gives 240, and 2.5 A gives 37.5, which Math.Round by default takes to the even
                // 38.
                FilterHandler.AddInt(PmdDataLib.Common.PmdName.ControlSupplyCurrent, PmdCompareCondition.GreaterOrEqual, (int)Math.Round(15 * inputArgs.RatedCurrent), invert);
                // Chooses only the smallest catalogue rated current that is at least the input
                // current rounded up.
                FilterHandler.AddDouble(PmdDataLib.Common.PmdName.RatedCurrent, PmdCompareCondition.SmallestOfGreaterOrEqual, Math.Ceiling(inputArgs.RatedCurrent), invert);

                if (!unSupportedVoltageAndRatedCurrent)
                {
                    // filterLog is passed by ref so SelectMlfbs can record its outcome in the log
                    // that SelectDevice hands back.
                    mlfbResults = SelectMlfbs(ref filterLog, culture);
                }
            }

            return mlfbResults;
        }
    }
}
