// Stand-in for the virtual UI of the soft-starter engine Sts.Engine: the catalog of elements, by the
// ids the host looks them up with, with their default values and choices.
using STS_3RW.Helpers;
using Sts.Engine;

namespace Sts.Engine.VirtualUI
{
    public class VirtualUi
    {
        /// <summary>Generic soft starter sizes: family, rated current in A, additional fan.</summary>
        public static readonly IReadOnlyList<(char Family, double RatedCurrent, bool Fan)> Catalog = new List<(char, double, bool)>
        {
            ('S', 9, false), ('S', 18, false), ('S', 38, false), ('S', 63, false), ('S', 100, false),
            ('H', 143, false), ('H', 210, false), ('H', 315, true), ('H', 470, true), ('H', 720, true), ('H', 1100, true)
        };

        private readonly List<InputElementBase> elements = new();
        private readonly Dictionary<string, InputElementBase> byId = new();

        public VirtualUi()
        {
            Build();
        }

        public IReadOnlyList<InputElementBase> Elements => elements;

        public NotificationElement Notification => (NotificationElement)byId["NotificationElement"];

        public CollectionElement<SoftStarterElement> SoftStarters => (CollectionElement<SoftStarterElement>)byId["SelectionTab.SoftStarters"];

        public ListInputElement List(string id) => (ListInputElement)byId[id];
        public NumericInputElement Numeric(string id) => (NumericInputElement)byId[id];
        public BooleanInputElement Bool(string id) => (BooleanInputElement)byId[id];
        public TextInputElement Text(string id) => (TextInputElement)byId[id];
        public ChartElement Chart(string id) => (ChartElement)byId[id];

        /// <summary>Puts every input back to its default by building the catalog again in place.</summary>
        public void Reset()
        {
            var fresh = new VirtualUi();
            foreach (var element in elements)
            {
                switch (element)
                {
                    case NumericInputElement n: n.Value = fresh.Numeric(n.Id).Value; break;
                    case ListInputElement l: l.Value = fresh.List(l.Id).Value; break;
                    case BooleanInputElement b: b.Value = fresh.Bool(b.Id).Value; break;
                    case TextInputElement t: t.Value = fresh.Text(t.Id).Value; break;
                }
            }
        }

        private T Add<T>(T element) where T : InputElementBase
        {
            elements.Add(element);
            byId.Add(element.Id, element);
            LocalizationHelper.SetString(element.Id, string.Empty, element.DisplayText);
            return element;
        }

        private void AddList(string id, string defaultKey, params string[] keys) =>
            Add(new ListInputElement(id, keys.Select(k => new KeyValuePair<string, string>(k, k)), defaultKey));

        private void AddNumeric(string id, double value, double min, double max, string unit, bool readOnly = false) =>
            Add(new NumericInputElement(id, value, min, max, unit) { ReadOnly = readOnly });

        private void Build()
        {
            Add(new NotificationElement("NotificationElement"));
            Add(new InputElement<string>("Notification.InfoHeader", "Information") { ReadOnly = true, DisplayText = "Information" });
            Add(new InputElement<string>("Notification.WarningHeader", "Warning") { ReadOnly = true, DisplayText = "Warning" });
            Add(new InputElement<string>("Notification.ErrorHeader", "Error") { ReadOnly = true, DisplayText = "Error" });
            Add(new InputElement<string>("Main.Yes", "Yes") { ReadOnly = true, DisplayText = "Yes" });
            Add(new InputElement<string>("Main.No", "No") { ReadOnly = true, DisplayText = "No" });

            AddList("DataTab.Supply.VoltageElement", "400", "240", "400", "480", "500", "600", "690");
            AddList("DataTab.Supply.FrequencyElement", "50", "50", "60");
            AddList("DataTab.Environment.TemperatureElement", "40", "40", "45", "50", "55", "60");
            AddList("DataTab.Environment.AltitudeElement", "1000", "1000", "1500", "2000", "2500", "3000", "3500", "4000", "4500", "5000");

            Add(new BooleanInputElement("DataTab.Motor.AutoSelectionViaRatedCurrent"));
            AddNumeric("DataTab.Motor.RatedPowerElement", 11, 0.1, 2000, "kW");
            AddNumeric("DataTab.Motor.RatedCurrentElement", 22, 0.1, 3000, "A");
            AddList("DataTab.Motor.NumberOfPolesElement", "4", "2", "4", "6", "8", "10", "12", "14");
            AddList("DataTab.Motor.UsedServiceFactorElement", "1", "1", "1.05", "1.1", "1.125", "1.15", "1.2", "1.25");
            Add(new TextInputElement("DataTab.Motor.MotorLabelElement"));
            Add(new TextInputElement("DataTab.Motor.SectionHeader", "Motor"));
            Add(new ChartElement("DataTab.SelectedMotorTorqueChart"));
            AddNumeric("SelectedMotor.RatedPowerElement", double.NaN, 0, double.MaxValue, "kW", true);
            AddNumeric("SelectedMotor.RatedCurrentElement", double.NaN, 0, double.MaxValue, "A", true);
            AddNumeric("SelectedMotor.RatedTorqueElement", double.NaN, 0, double.MaxValue, "Nm", true);
            AddNumeric("SelectedMotor.RelPullupTorqueElement", double.NaN, 0, double.MaxValue, "", true);
            AddNumeric("SelectedMotor.RelBreakDownTorqueElement", double.NaN, 0, double.MaxValue, "", true);

            Add(new BooleanInputElement("DataTab.Load.simulationBasedOnLoadClass", true));
            AddList("DataTab.Load.LoadTypeElement", "Pump", "Pump", "Fan", "Compressor", "Conveyor", "Mill", "Crusher");
            AddList("DataTab.Load.LoadClassTypeElement", "Normal", "Normal", "Heavy");
            AddList("DataTab.Load.RelStartingCurrentElement", "4", "1.5", "2", "2.5", "3", "3.5", "4", "4.5", "5", "5.5", "6", "6.5", "7", "7.5", "8");
            Add(new TextInputElement("DataTab.Load.LoadLabelElement"));
            Add(new TextInputElement("DataTab.Load.MomentOfInertiaElement"));
            AddNumeric("DataTab.Load.TorqueAtRatedSpeedElement", 100, 0, 200, "%");
            AddNumeric("DataTab.Load.LoadShaftElement", 0, 0, 100000, "kgm²");
            AddList("DataTab.Load.EstimationMethodElement", "MomentOfInertiaEstimatorWithKnownStartingTime", "None", "MomentOfInertiaEstimatorWithKnownStartingTime");
            Add(new ChartElement("DataTab.Load.LoadTorqueChartElement"));
            AddNumeric("DataTab.Load.StartingTimeElement", 5, 0.1, 600, "s");
            AddList("DataTab.Load.StartingMethodElement", "DirectOnLine", "DirectOnLine", "StarDelta");

            Add(new TextInputElement("GraphTab.SectionHeader", "Application parameters"));
            Add(new TextInputElement("GraphTab.CurrentLimitingText", "Current limiting"));
            Add(new TextInputElement("GraphTab.VoltageRampText", "Voltage ramp"));
            Add(new BooleanInputElement("GraphTab.IsCurrentLimiting", true));
            AddNumeric("GraphTab.RelStartingCurrent", 4, 1.3, 8, "");
            AddNumeric("GraphTab.AbsStartingCurrent", double.NaN, 0, double.MaxValue, "A", true);
            AddNumeric("GraphTab.RelStartingTorque", double.NaN, 0, double.MaxValue, "%", true);
            AddNumeric("GraphTab.AbsStartingTorque", double.NaN, 0, double.MaxValue, "Nm", true);
            AddNumeric("GraphTab.StartingTime", 10, 0, 360, "s");
            AddNumeric("GraphTab.StartingVoltage", 40, 20, 100, "%");
            AddNumeric("GraphTab.RealStartingTime", 10, 0.1, 600, "s");
            Add(new ChartElement("GraphTab.CurrentChart"));
            Add(new ChartElement("GraphTab.TorqueChart"));

            Add(new CollectionElement<SoftStarterElement>("SelectionTab.SoftStarters"));
            Add(new TextInputElement("SelectionTab.SelectedStarterId"));
            Add(new TextInputElement("SelectionTab.FinalArticleNumber") { ReadOnly = true });
            Add(new TextInputElement("SelectionTab.OpenAdditionalFunctions"));
            Add(new ChartElement("SelectionTab.SoftStartCycleChart"));
            AddList("SelectionTab.ControlSupplyVoltage", "24 V AC/DC", "24 V AC/DC", "110-250 V AC");
            AddList("SelectionTab.RatedOperationalVoltage", "200-480 V", "200-480 V", "200-600 V", "200-690 V");
            AddList("SelectionTab.TypeOfTerminals", "Screw", "Screw", "Spring");
            AddList("SelectionTab.FeederComponentsCoordinationType1.Details", null);
            AddList("SelectionTab.FeederComponentsCoordinationType2.Details", null);
            AddList("SelectionTab.ContactorsList.Details", null);
            AddList("SelectionTab.ArticleNumbers.Detail", null);
            AddList("SelectionTab.ProtectionOptionsElement.Details", null);
            Add(new BooleanInputElement("SelectionTab.IsSelectedSoftStarterInsideDelta"));
            Add(new BooleanInputElement("SelectionTab.IsContactorMandatory"));
            AddNumeric("SelectionTab.NumOfStarts", 3, 1, 60, "1/h");
            AddNumeric("SelectionTab.OnPeriod", 100, 0, 100, "%");
            AddNumeric("SelectionTab.ExpectedMinimumRelStartingCurrentLimit", double.NaN, 0, double.MaxValue, "", true);

            foreach (var id in new[]
                     {
                         "AlternativeStoppingFunction", "AnalogOutput", "AtexCertificate", "AtexCertificationWithCompleteMotorProtection",
                         "AtexCertificationWithMotorOverloadProtection", "AtexCertificationWithThermistorMotorProtection", "Autoparameterization",
                         "BreakawayTorque", "ConditionMonitoring", "CreepSpeedMode", "DeviceOverloadProtection", "ExternalBypassOperation",
                         "ExternalDisplay", "FullSpeedReverse", "HorizontalMounting", "IP65DoorMountingKit", "IntegratedDisplay", "MotorHeating",
                         "MotorOverloadProtection", "OpcUaServer", "PumpCleaning", "SafetyFunctionality", "SideBySideMounting", "SoftTorque",
                         "ThermistorMotorProtection", "TorqueControl", "WebServer", "CancelButton"
                     })
            {
                Add(new BooleanInputElement("AdditionalFunctions." + id, id == "MotorOverloadProtection"));
            }

            AddList("AdditionalFunctions.CommunicationModules", "None", "None", "PROFINET", "PROFIBUS", "Modbus TCP", "EtherNet/IP");
            AddList("AdditionalFunctions.DisplayConnection", "None", "None", "0.5 m", "1 m", "2.5 m");
            AddList("AdditionalFunctions.HMIType", "None", "None", "Standard", "High feature");
            AddList("AdditionalFunctions.SafetyLevel", "None", "None", "SIL 1", "SIL 3");
            AddList("AdditionalFunctions.StoppingMode", "CoastDown", "CoastDown", "SoftStop", "PumpStop", "DCBraking");
            AddNumeric("AdditionalFunctions.StoppingTime", 10, 0, 360, "s");
        }
    }
}
