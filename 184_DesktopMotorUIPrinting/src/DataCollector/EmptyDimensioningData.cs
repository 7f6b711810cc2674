/*
 * Provides the dimensioning sections of a printout (operation points, utilization, inertia, speed,
 * currents, braking resistor and chart) with no content. Each collect method returns a new list
 * that carries only the translated section header, so the report keeps its structure while showing
 * no rows. The chart is the one exception: it has neither entries nor a header. Initialize and
 * Deinitialize do nothing, so the methods can be called in any order and any number of times.
 */
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Common.Infrastructure.Commons.Printing;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using System.Collections.Generic;

namespace Desktop.Motor.UI.Printing.DataCollector
{
    public class EmptyDimensioningData : IDimensioningData, IDataInitialize
    {
        public EmptyDimensioningData(IFormatHelper formatHelper)
        {
            FormatHelper = formatHelper;
        }

        /// <summary>
        /// Convenience constructor that wraps the globalization service in a new format helper.
        /// </summary>
        public EmptyDimensioningData(ISizerDesktopGlobalization globalization) : this(new FormatHelper(globalization))
        {
        }

        private IFormatHelper FormatHelper { get; }

        public DataRowList<OperationPoint> CollectOperationPoints()
        {
            // Each call builds a new header-only list; callers get no shared state between calls.
            return new DataRowList<OperationPoint>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_ImportantMotorOperationsPoints"),
                DataRows = new List<OperationPoint>()
            };
        }

        /// <summary>
        /// Motor, gearbox, brake and braking resistor utilization all use the utilization row type,
        /// told apart only by their header text ids.
        /// </summary>
        public DataRowList<UtilizationDataRow> CollectMotorUtilization()
        {
            return new DataRowList<UtilizationDataRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_MotorUtilization"),
                DataRows = new List<UtilizationDataRow>()
            };
        }

        public DataRowList<UtilizationDataRow> CollectGearBoxUtilization()
        {
            return new DataRowList<UtilizationDataRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Gearbox_Utilization"),
                DataRows = new List<UtilizationDataRow>()
            };
        }

        public DataRowList<UtilizationDataRow> CollectMechanicalBrakeUtilization()
        {
            return new DataRowList<UtilizationDataRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_MechanicalBrakeUtilization_Header"),
                DataRows = new List<UtilizationDataRow>()
            };
        }

        /// <summary>
        /// Inertia, speed, currents and braking resistor data use the parameter row type with empty
        /// row lists.
        /// </summary>
        public DataRowList<ParameterRow> CollectMotorInertia()
        {
            return new DataRowList<ParameterRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_Overview_Inertia"),
                DataRows = new List<ParameterRow>()
            };
        }

        public DataRowList<ParameterRow> CollectMotorSpeed()
        {
            return new DataRowList<ParameterRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_Overview_Speed"),
                DataRows = new List<ParameterRow>()
            };
        }

        public DataRowList<ParameterRow> CollectMotorCurrents()
        {
            return new DataRowList<ParameterRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_Motor_Currents"),
                DataRows = new List<ParameterRow>()
            };
        }

        public DataRowList<UtilizationDataRow> CollectBrakingResistorUtilization()
        {
            return new DataRowList<UtilizationDataRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_BrakingResistorUtilization_Header"),
                DataRows = new List<UtilizationDataRow>()
            };
        }

        public DataRowList<ParameterRow> CollectBrakingResistorData()
        {
            return new DataRowList<ParameterRow>
            {
                HeaderText = FormatHelper.GetTranslatedText("ID_Printing_BrakingResistorData_Header"),
                DataRows = new List<ParameterRow>()
            };
        }

        /// <summary>
        /// Unlike the other sections, the chart gets an empty header string instead of a translated
        /// one, so nothing is shown for it.
        /// </summary>
        public ChartData CollectChartData()
        {
            return new ChartData
            {
                Chart = [],
                HeaderText = string.Empty
            };
        }

        /// <summary>
        /// No data source exists, so nothing has to be prepared before the collect methods are
        /// called.
        /// </summary>
        public void Initialize()
        {
        }

        public void Deinitialize()
        {
        }
    }
}
