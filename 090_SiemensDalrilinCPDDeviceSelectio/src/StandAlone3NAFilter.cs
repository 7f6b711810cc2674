/*
 * Selects 3NA fuses for AC requests and wraps each chosen MLFB as a result that carries the
 * requested number of fuses. SelectDevice sets the MLFB search space from the caller's list or
 * from two pattern queries, and then calls SelectProtectionDevice. That method rebuilds the shared
 * FilterHandler criteria, stores the voltage on the comparer and runs SelectMlfbs. A fixed ambient
 * temperature of 20 °C picks the rated-current column, sets the ambient-temperature filter and
 * goes into every result. The nested comparer sorts candidates through the base 3NA comparer.
 */
namespace Siemens.Dalrilin.CPD.DeviceSelection
{
    using PmdDataLib.Common;
    using Siemens.Dalrilin.CPD.Common;
    using System.Collections.Generic;

    public class StandAlone3NAFilter : Base3NAFilter
    {
        /// <summary>
        /// Used for the rated-current lookup, the ambient-temperature filter and each result.
        /// </summary>
        private const int m_AmbientTemperature = 20;

        public StandAlone3NAFilter()
        {
            // The comparer is created here, and SelectProtectionDevice later casts ResultComparer
            // back to this type to set its voltage.
            ProductGroup = Siemens.Dalrilin.PmdDataLib.Common.PmdProductGroup.Pmd3NA;
            ResultComparer = new ResultComparerStandalone3NA();
        }

        public override System.Collections.Generic.IList<IDeviceFilterResult> SelectDevice(BaseInputArgs inputArgs, System.Collections.Generic.IList<string> mlfbSearchSpace, System.Globalization.CultureInfo culture, out DeviceFilterLog filterLog, out System.Collections.Generic.IList<string> mlfbResults)
        {
            var allResults = new List<IDeviceFilterResult>();
            mlfbResults = new List<string>();
            filterLog = new DeviceFilterLog(Siemens.Dalrilin.PmdDataLib.Common.PmdProductGroup.Pmd3NA, culture);

            // Non-fuse arguments and non-AC fuse requests return an empty list with an empty MLFB
            // list.
            if (inputArgs is FuseInputArgs fuseArgs && fuseArgs.VoltageType == Cyravex.Plugin.Product.LoadFeeder.VoltageType.Ac)
            {
                // A caller-supplied search space is used as given and skips the pattern queries.
                if (mlfbSearchSpace != null)
                {
                    MlfbHandler.SearchSpace = mlfbSearchSpace;
                }
                else
                {
                    // Each Set call replaces SearchSpace, so the first result is copied before the
                    // second query. The final space is the union of 3NA codes with four and with
                    // five trailing characters.
                    MlfbHandler.Set(Services, "^3NA....$");
                    var searchSpace = new System.Collections.Generic.List<string>(MlfbHandler.SearchSpace);

                    // 3NA Normal
                    MlfbHandler.Set(Services, "^3NA.....$");
                    searchSpace.AddRange(MlfbHandler.SearchSpace);
                    MlfbHandler.SearchSpace = searchSpace;
                }

                // The returned log replaces the one created above.
                mlfbResults = SelectProtectionDevice(fuseArgs, culture, out filterLog);

                if (mlfbResults != null)
                {
                    foreach (var mlfb in mlfbResults)
                    {
                        // Results are created in the order SelectMlfbs returned them.
                        var result = CreateResult(mlfb, inputArgs);
                        allResults.Add(result);
                    }
                }
            }
            return allResults;
        }

        public override IDeviceFilterResult CreateResult(string mlfb, BaseInputArgs inputArgs)
        {
            // Any argument other than FuseInputArgs, including null, throws ArgumentException.
            if (inputArgs is not FuseInputArgs fuseArgs)
            {
                throw new System.ArgumentException($"inputArg has wrong type {inputArgs?.GetType()}");
            }

            IDeviceFilterResult result = new Base3NAFilterResult(mlfb, m_AmbientTemperature);
            // Example: a request for three fuses gives a result with DeviceCount 3.
            result.DeviceCount = fuseArgs.NumberOfFuses;
            return result;
        }

        public override IFilterResult CreateContextResult(BaseInputArgs inputArgs)
        {
            return new IecFeederFilterResult(inputArgs);
        }

        protected System.Collections.Generic.IList<string> SelectProtectionDevice(FuseInputArgs inputArgs, System.Globalization.CultureInfo culture, out DeviceFilterLog filterLog)
        {
            // A null EmptyArgs set also throws, because every filter below reads it.
            if (inputArgs == null || inputArgs.EmptyArgs == null) { throw new System.ArgumentException(nameof(inputArgs)); }

            System.Collections.Generic.IList<string> mlfbResults = new List<string>();

            filterLog = new DeviceFilterLog(Siemens.Dalrilin.PmdDataLib.Common.PmdProductGroup.Pmd3NA);
            var devData = new DeviceData3NA();
            // Earlier criteria on the shared FilterHandler are dropped, so each call filters only
            // on this request.
            FilterHandler.Filters = new List<IFilterCriteria>();

            var ratedCurrentOfDevice = devData.GetPmdNameForRatedCurrent(m_AmbientTemperature, true);

            // When no rated-current column exists for 20 °C, the failure is logged. The check at
            // the end then skips selection and the method returns an empty list.
            if (ratedCurrentOfDevice == Siemens.Dalrilin.PmdDataLib.Common.PmdName.None)
            {
                filterLog.FailureReasons.AddReason(ReasonNoResult.TemperatureNotSupportedByProductGroup, "3NA", m_AmbientTemperature);
            }

            // Keeps the smallest rated current that is at least the requested one. Each criterion
            // is passed whether its parameter appears in EmptyArgs.
            FilterHandler.AddDouble(ratedCurrentOfDevice, PmdCompareCondition.SmallestOfGreaterOrEqual, inputArgs.RatedCurrent, inputArgs.EmptyArgs.Contains(ParameterName.RatedCurrent));
            FilterHandler.AddInt(PmdName.VoltageAC, PmdCompareCondition.GreaterOrEqual, inputArgs.RatedVoltage, inputArgs.EmptyArgs.Contains(ParameterName.RatedVoltage));
            FilterHandler.AddEnum(PmdName.OperatingClass, PmdCompareCondition.Equal, inputArgs.OperatingClass, inputArgs.EmptyArgs.Contains(ParameterName.OperatingClass));
            FilterHandler.AddEnum(PmdName.IndicatorDesign, PmdCompareCondition.Equal, inputArgs.FuseIndicatorDesign, inputArgs.EmptyArgs.Contains(ParameterName.FuseIndicatorDesign));
            FilterHandler.AddEnum(PmdName.MountingType, PmdCompareCondition.Equal, inputArgs.FuseMountingType, inputArgs.EmptyArgs.Contains(ParameterName.FuseMountingType));
            FilterHandler.AddEnum(PmdName.Size, PmdCompareCondition.Equal, inputArgs.FuseSize, inputArgs.EmptyArgs.Contains(ParameterName.FuseSize));

            // The fixed ambient temperature is never marked as empty.
            FilterHandler.AddInt(PmdName.AmbientTemperatureMax, PmdCompareCondition.GreaterOrEqual, m_AmbientTemperature, false);


            // The comparer has to hold the rated voltage before SelectMlfbs sorts the candidates.
            if (!filterLog.FailureReasons.HasFailureReason)
            {
                ((ResultComparerStandalone3NA)ResultComparer).Voltage = inputArgs.RatedVoltage;
                mlfbResults = SelectMlfbs(ref filterLog, culture);
            }
            return mlfbResults;
        }

        protected class ResultComparerStandalone3NA : BaseResultComparer3NA
        {
            /// <summary>
            /// Null inputs fail the assertions. Both elements are built with the same flag before
            /// the base comparison.
            /// </summary>
            public override int Compare(string? x, string? y)
            {
                ArgumentValidator.AssertNotNull(() => x);
                ArgumentValidator.AssertNotNull(() => y);

                var elementX = InitElement(x, true);
                var elementY = InitElement(y, true);
                return StartInternalComparer(x, y, elementX, elementY);
            }
        }
    }
}
