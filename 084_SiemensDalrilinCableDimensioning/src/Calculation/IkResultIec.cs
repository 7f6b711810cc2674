/*
 * Holds the outcome of a short-circuit current calculation: the minimum and maximum currents, the
 * tripping data and, in nested IkValues objects, the detail values behind each extreme.
 * GetCalculationResultItemLists flattens the object into named ResultItemList groups. Numbers are
 * formatted with the invariant culture, so the text does not depend on the locale.
 */
using System.Collections.Generic;
using System.Globalization;
using Siemens.Dalrilin.CableDimensioning.Common;

namespace Siemens.Dalrilin.CableDimensioning.Calculation
{
    /// <summary>
    /// Result data of IEC short-circuit current calculation.
    /// </summary>
    public class IkResultIec
    {
        public bool Valid { get; set; }
        public double NetVoltageTolerance { get; set; }
        public double IkMin { get; set; }
        public double IkMax { get; set; }
        public double TrippingCurrent { get; set; }
        public double TrippingTime { get; set; }
        public IkValues MinValues { get; set; }
        public IkValues MaxValues { get; set; }

        /// <summary>
        /// Starts invalid with zero currents and creates both detail objects, so
        /// GetCalculationResultItemLists can run on a freshly built instance. TrippingCurrent and
        /// TrippingTime keep their default of 0.
        /// </summary>
        public IkResultIec()
        {
            Valid = false;
            IkMin = 0.0;
            IkMax = 0.0;
            MinValues = new IkValues();
            MaxValues = new IkValues();
        }

        /// <summary>
        /// Returns three lists in order: a summary with IkMin, IkMax, TrippingCurrent and
        /// TrippingTime, then the minimum details, then the maximum details. Valid and
        /// NetVoltageTolerance are not part of the output.
        /// </summary>
        public IList<ResultItemList> GetCalculationResultItemLists()
        {
            var resultItemLists = new List<ResultItemList>();
            ResultItemList resultItemList = new ResultItemList("IkResultIec", new List<ResultItem>
            {
                new ResultItem("IkMin", IkMin.ToString(CultureInfo.InvariantCulture)),
                new ResultItem("IkMax", IkMax.ToString(CultureInfo.InvariantCulture)),
                new ResultItem("TrippingCurrent", TrippingCurrent.ToString(CultureInfo.InvariantCulture)),
                new ResultItem("TrippingTime", TrippingTime.ToString(CultureInfo.InvariantCulture))
            });
            resultItemLists.Add(resultItemList);
            // Each detail list comes back named IkValues and is renamed here so the minimum and
            // maximum groups can be told apart.
            resultItemList = MinValues.GetResultItemList();
            resultItemList.ListName = "IkMinDetails";
            resultItemLists.Add(resultItemList);
            resultItemList = MaxValues.GetResultItemList();
            resultItemList.ListName = "IkMaxDetails";
            resultItemLists.Add(resultItemList);
            return resultItemLists;
        }

        /// <summary>
        /// Detail values for one current extreme: a conductor temperature and the numeric
        /// components below. IkResultIec holds one instance for the minimum and one for the
        /// maximum.
        /// </summary>
        public class IkValues
        {
            public int ConductorTemperature { get; set; }
            public double Z0Loop { get; set; }
            public double Z1Loop { get; set; }
            public double Z1Infeed { get; set; }
            public double Z1Machine { get; set; }
            public double R0Infeed { get; set; }
            public double X0Infeed { get; set; }
            public double R1Infeed { get; set; }
            public double X1Infeed { get; set; }
            public double R0InsideAfterContactor { get; set; }
            public double X0InsideAfterContactor { get; set; }
            public double R1InsideAfterContactor { get; set; }
            public double X1InsideAfterContactor { get; set; }
            public double R0Outside { get; set; }
            public double X0Outside { get; set; }
            public double R1Outside { get; set; }
            public double X1Outside { get; set; }
            public double R0InsideBeforeContactor { get; set; }
            public double X0InsideBeforeContactor { get; set; }
            public double R1InsideBeforeContactor { get; set; }
            public double X1InsideBeforeContactor { get; set; }
            public double R0InOut { get; set; }
            public double X0InOut { get; set; }
            public double R1InOut { get; set; }
            public double X1InOut { get; set; }

            public ResultItemList GetResultItemList()
            {
                ResultItemList resultItemList = new ResultItemList("IkValues", new List<ResultItem>
                {
                    new ResultItem("todo", "all detail results of Ik calculation (IkResultIec.IkValues)")
                });
                return resultItemList;
            }
        }
    }
}
