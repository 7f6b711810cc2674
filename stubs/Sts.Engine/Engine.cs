// Stand-in for the soft-starter simulation engine Sts.Engine: holds the element catalog of its
// virtual UI, recalculates a soft start whenever the user changes an input and lists the soft
// starters of a small generic catalog that can carry that start. The real engine, its motor and
// device data and its reports are not available here.
using System.Globalization;
using STS_3RW.Helpers;
using System.Text.Json;
using STS_3RW.Model;
using STS_3RW.Model.Application;
using STS_3RW.Model.Enums;
using STS_3RW.Model.FeederComponents;
using STS_3RW.Presenter.Interface;
using STS_3RW.View.ViewModel;
using STS_3RW.ViewAbstraction;
using Sts.Engine.VirtualUI;

namespace Sts.Engine
{
    public interface IApplicationSettingStorage
    {
        T GetKey<T>(string key) where T : class;

        void SaveKey<T>(string key, T value);
    }

    public interface IFileDialogService
    {
        string GetOpenFilePath(string folderPath, string filter);

        string GetSaveFilePath(string folderPath, string filter, string suggestedFileName);
    }

    /// <summary>What the host hands to the engine: platform, settings and its services.</summary>
    public class StsEngineDependencies
    {
        public StsApplicationPlatform ApplicationPlatform { get; set; }
        public string ApplicationVersion { get; set; }
        public IApplicationSettingStorage SettingStorage { get; set; }
        public IOrderSoftStarterService OrderService { get; set; }
        public IReportHandler ReportHandler { get; set; }
        public IShowHelpService HelpService { get; set; }
        public object TemplateReadingService { get; set; }
        public IFileDialogService FileDialogService { get; set; }
    }

    public class StsEngine : IDisposable
    {
        private readonly StsEngineDependencies dependencies;
        private readonly VirtualUi ui;
        private bool calculating;

        /// <summary>
        /// Builds the virtual UI in the language of the settings and, when simulateOnStart is set,
        /// runs a first simulation with the default inputs.
        /// </summary>
        public StsEngine(StsEngineDependencies dependencies, bool simulateOnStart)
        {
            this.dependencies = dependencies ?? throw new ArgumentNullException(nameof(dependencies));
            Language = dependencies.SettingStorage?.GetKey<string>("UILanguage") ?? "en";
            ui = new VirtualUi();
            foreach (var element in ui.Elements)
            {
                element.UserInput += OnUserInput;
                element.InputRejected += (notificationId, fieldId) => Notify("Error", notificationId, fieldId);
            }

            if (simulateOnStart) Simulate();
        }

        public string Language { get; }

        public event EventHandler FilterHappened;
        public event EventHandler CalculationModelChanged;
        public event EventHandler NewSimulationEvent;
        public event EventHandler LanguageChangedEvent;

        public IEnumerable<InputElementBase> GetAllInputElements() => ui.Elements;

        /// <summary>Resets every input to its default and simulates again.</summary>
        public void NewSimulationRequest()
        {
            ui.Reset();
            Simulate();
            NewSimulationEvent?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Article number and rated current of the listed starter with this id, or null.</summary>
        public object GetBasicStarterInfo(string starterId)
        {
            var starter = ui.SoftStarters.Value.FirstOrDefault(s => s.IdElement.Value == starterId);
            return starter == null ? null : new { Id = starterId, ArticleNumber = starter.ArticleNumber.Value, RatedCurrent = starter.RatedCurrent.Value };
        }

        /// <summary>All values of the listed starter with this id, or null.</summary>
        public object GetStarterInfo(string starterId)
        {
            var starter = ui.SoftStarters.Value.FirstOrDefault(s => s.IdElement.Value == starterId);
            return starter == null ? null : new
            {
                Id = starterId,
                ArticleNumber = starter.ArticleNumber.Value,
                RatedCurrent = starter.RatedCurrent.Value,
                MaxNumStartsPerHour = starter.MaxNumStartsPerHour.Value,
                ThermalLoadPercentage = starter.ThermalLoadPercentage.Value,
                OverloadClass = starter.OverloadClass.Value
            };
        }

        /// <summary>The inputs and results of the current simulation as text lines.</summary>
        public string GetReportContent()
        {
            var model = new ReportModel { ProjectName = "Soft starter simulation" };
            foreach (var element in ui.Elements.OfType<InputElement<string>>().Where(e => !string.IsNullOrEmpty(e.Value)))
            {
                model.Lines.Add($"{element.Id}: {element.Value} {element.Unit}".TrimEnd());
            }

            foreach (var starter in ui.SoftStarters.Value)
            {
                model.Lines.Add($"Starter: {starter.ArticleNumber.Value} {starter.RatedCurrent.Value.ToString(CultureInfo.InvariantCulture)} A, {starter.ThermalLoadPercentage.Value} %");
            }

            return string.Join(Environment.NewLine, model.Lines);
        }

        public void Dispose()
        {
            foreach (var element in ui.Elements) element.UserInput -= OnUserInput;
        }

        private void OnUserInput(InputElementBase element)
        {
            if (calculating) return;
            Simulate();
            CalculationModelChanged?.Invoke(this, EventArgs.Empty);
        }

        private void Notify(string type, string notificationId, string fieldId)
        {
            ui.Notification.Value = new NotificationValue
            {
                Type = type,
                NotificationId = notificationId,
                FieldId = fieldId,
                Text = LocalizationHelper.GetString(notificationId, new CultureInfo(Language))
            };
        }

        /// <summary>
        /// Motor: rated current from the input (or from rated power at cos φ 0.85 and η 0.9), direct-on-line
        /// starting current 7 · Ie and torque 2 · Mn. Soft start: the current is held at the limit
        /// (current limiting) or rises with the voltage ramp from the starting voltage; the torque
        /// goes with the square of the current ratio. A starter fits when its rated current covers
        /// the motor and its thermal load from the start stays at or below 100 %.
        /// </summary>
        private void Simulate()
        {
            calculating = true;
            try
            {
                double voltage = Number(ui.List("DataTab.Supply.VoltageElement").Value);
                double frequency = Number(ui.List("DataTab.Supply.FrequencyElement").Value);
                double poles = Number(ui.List("DataTab.Motor.NumberOfPolesElement").Value);
                var byCurrent = ui.Bool("DataTab.Motor.AutoSelectionViaRatedCurrent").Value;
                double ratedPower = ui.Numeric("DataTab.Motor.RatedPowerElement").Number;
                double ratedCurrent = ui.Numeric("DataTab.Motor.RatedCurrentElement").Number;
                if (byCurrent)
                {
                    ratedPower = Math.Sqrt(3) * voltage * ratedCurrent * 0.85 * 0.9 / 1000.0;
                }
                else
                {
                    ratedCurrent = ratedPower * 1000.0 / (Math.Sqrt(3) * voltage * 0.85 * 0.9);
                }

                double speed = 120.0 * frequency / poles * 0.97;
                double ratedTorque = ratedPower * 1000.0 / (2 * Math.PI * speed / 60.0);
                ui.Numeric("SelectedMotor.RatedPowerElement").SetNumber(ratedPower);
                ui.Numeric("SelectedMotor.RatedCurrentElement").SetNumber(ratedCurrent);
                ui.Numeric("SelectedMotor.RatedTorqueElement").SetNumber(ratedTorque);
                ui.Numeric("SelectedMotor.RelPullupTorqueElement").SetNumber(1.8);
                ui.Numeric("SelectedMotor.RelBreakDownTorqueElement").SetNumber(2.8);
                // The selected motor's label: article number, manufacturer and efficiency class (η 0.9: IE2).
                ui.Text("DataTab.Motor.MotorLabelElement").Value =
                    $"GM{ratedPower.ToString("0.##", CultureInfo.InvariantCulture)}-{poles}P Generic IE2";

                const double relLockedCurrent = 7.0, relLockedTorque = 2.0;
                bool currentLimiting = ui.Bool("GraphTab.IsCurrentLimiting").Value;
                double relLimit = ui.Bool("DataTab.Load.simulationBasedOnLoadClass").Value
                    ? Number(ui.List("DataTab.Load.RelStartingCurrentElement").Value)
                    : ui.Numeric("GraphTab.RelStartingCurrent").Number;
                double relStartVoltage = ui.Numeric("GraphTab.StartingVoltage").Number / 100.0;
                double relStartCurrent = currentLimiting ? Math.Min(relLimit, relLockedCurrent) : relLockedCurrent * relStartVoltage;
                double relStartTorque = relLockedTorque * Math.Pow(relStartCurrent / relLockedCurrent, 2);
                double startingTime = ui.Numeric("GraphTab.RealStartingTime").Number;

                ui.Numeric("GraphTab.AbsStartingCurrent").SetNumber(relStartCurrent * ratedCurrent);
                ui.Numeric("GraphTab.AbsStartingTorque").SetNumber(relStartTorque * ratedTorque);
                ui.Numeric("GraphTab.RelStartingTorque").SetNumber(relStartTorque * 100.0);
                ui.Numeric("SelectionTab.ExpectedMinimumRelStartingCurrentLimit").SetNumber(relLockedCurrent * Math.Sqrt(0.3 / relLockedTorque));

                // Current and torque over speed (0..100 %) and current over the start cycle.
                var speeds = Enumerable.Range(0, 11).Select(i => i * 10.0).ToList();
                double Dol(double n) => n < 80 ? relLockedCurrent : relLockedCurrent - (relLockedCurrent - 1) * (n - 80) / 20.0;
                double Soft(double n) => Math.Min(Dol(n), currentLimiting ? relStartCurrent : Math.Max(relStartCurrent, Dol(n) * Math.Min(1.0, relStartVoltage + (1 - relStartVoltage) * n / 100.0)));
                ui.Chart("GraphTab.CurrentChart").Value = new List<ChartSeriesElement>
                {
                    Series("DirectOnLine", speeds, speeds.Select(n => Dol(n) * ratedCurrent)),
                    Series("SoftStarter", speeds, speeds.Select(n => Soft(n) * ratedCurrent))
                };
                // The point at full speed is the rated operating point; the current chart marks it.
                foreach (var series in ui.Chart("GraphTab.CurrentChart").Value)
                {
                    series.MarkerIndex = speeds.Count - 1;
                }
                ui.Chart("GraphTab.TorqueChart").Value = new List<ChartSeriesElement>
                {
                    Series("DirectOnLine", speeds, speeds.Select(n => relLockedTorque * Math.Pow(Dol(n) / relLockedCurrent, 2) * ratedTorque)),
                    Series("SoftStarter", speeds, speeds.Select(n => relLockedTorque * Math.Pow(Soft(n) / relLockedCurrent, 2) * ratedTorque))
                };
                ui.Chart("SelectionTab.SoftStartCycleChart").Value = new List<ChartSeriesElement>
                {
                    Series("Current", new[] { 0.0, startingTime, startingTime, startingTime * 2 },
                        new[] { relStartCurrent * ratedCurrent, relStartCurrent * ratedCurrent, ratedCurrent, ratedCurrent })
                };

                SelectStarters(ratedCurrent, relStartCurrent, startingTime);
                FilterHappened?.Invoke(this, EventArgs.Empty);
            }
            finally
            {
                calculating = false;
            }
        }

        private void SelectStarters(double ratedCurrent, double relStartCurrent, double startingTime)
        {
            // Each catalog starter carries 3 · Ie for 20 s per start at 10 starts per hour.
            var overloadProtection = ui.Bool("AdditionalFunctions.MotorOverloadProtection").Value;
            var starters = new List<SoftStarterElement>();
            foreach (var (family, ie, fan) in VirtualUi.Catalog)
            {
                if (ie < ratedCurrent) continue;
                double thermal = Math.Pow(relStartCurrent * ratedCurrent / (3.0 * ie), 2) * startingTime / 20.0;
                if (thermal > 1.0) continue;
                var id = $"{family}{ie.ToString("0000", CultureInfo.InvariantCulture)}";
                var starter = new SoftStarterElement(id);
                starter.ArticleNumber.Value = "SST" + id;
                starter.RatedCurrent.Value = ie;
                starter.Family.Value = family;
                starter.HasAdditionalFan.Value = fan;
                starter.ThermalLoadPercentage.Value = (int)Math.Ceiling(thermal * 100);
                starter.MaxNumStartsPerHour.Value = thermal <= 0 ? 60 : Math.Min(60, (int)Math.Floor(10 / thermal));
                starter.OverloadClass.Value = startingTime <= 10 ? "CLASS 10" : startingTime <= 20 ? "CLASS 20" : "CLASS 30";
                starter.IsOverloadClassApplicable.Value = overloadProtection;
                starters.Add(starter);
            }

            ui.SoftStarters.Value = starters;
            var selected = ui.Text("SelectionTab.SelectedStarterId");
            if (starters.All(s => s.IdElement.Value != selected.Value))
            {
                selected.Value = starters.FirstOrDefault()?.IdElement.Value ?? string.Empty;
            }

            ui.Text("SelectionTab.FinalArticleNumber").Value =
                starters.FirstOrDefault(s => s.IdElement.Value == selected.Value)?.ArticleNumber.Value ?? string.Empty;
            SetProtectionOptions(starters.FirstOrDefault(s => s.IdElement.Value == selected.Value));
            if (!starters.Any()) Notify("Warning", "Warning_NoSoftStarterFound", null);
        }

        /// <summary>
        /// Generic protection of the selected starter, sized on its rated current: a circuit breaker
        /// (1.25 · Ie) or fuses (1.6 · Ie); type 2 adds three semiconductor fuses.
        /// </summary>
        private void SetProtectionOptions(SoftStarterElement starter)
        {
            var details = new List<KeyValuePair<string, string>>();
            if (starter != null)
            {
                var ie = starter.RatedCurrent.Value;
                ProtectionOption Option(string prefix, double factor, ProtectionDeviceType type, double iq, bool semiconductorFuses) => new()
                {
                    Device = new ProtectionDevice { ArticleNumber = $"{prefix}-{Math.Ceiling(ie * factor).ToString(CultureInfo.InvariantCulture)}A", ProtectionDeviceType = type },
                    Count = 1,
                    Iq = iq,
                    SemiConductorFuse = semiconductorFuses ? new ProtectionDevice { ArticleNumber = $"SCFUSE-{Math.Ceiling(ie * 1.6).ToString(CultureInfo.InvariantCulture)}A", ProtectionDeviceType = ProtectionDeviceType.SemiConductorFuse } : null,
                    SemiConductorFuseCount = semiconductorFuses ? 3 : 0
                };
                List<ProtectionOption> Options(bool type2, double iq) =>
                    [Option("BREAKER", 1.25, ProtectionDeviceType.CircuitBreaker, iq, type2), Option("FUSE", 1.6, ProtectionDeviceType.Fuse, iq * 2, type2)];
                details.Add(new("AllProtectionOptionsToC1", JsonSerializer.Serialize(new IecProtectionOptions { Options = Options(false, 50) })));
                details.Add(new("AllProtectionOptionsToC2", JsonSerializer.Serialize(new IecProtectionOptions { Options = Options(true, 50) })));
                UlProtectionOption UlOption(string prefix, double factor, ProtectionDeviceType type, double iq, SCCRType sccrType)
                {
                    var option = Option(prefix, factor, type, iq, false);
                    return new() { Device = option.Device, Count = option.Count, Iq = option.Iq, MaxCurrent = Math.Ceiling(ie * factor), SccrType = sccrType };
                }
                List<UlProtectionOption> UlOptions(SCCRType sccrType, double iq) =>
                    [UlOption("BREAKER", 1.25, ProtectionDeviceType.CircuitBreaker, iq, sccrType), UlOption("FUSE", 1.6, ProtectionDeviceType.Fuse, iq * 2, sccrType)];
                details.Add(new("AllProtectionOptionsStdSccr", JsonSerializer.Serialize(new UlProtectionOptions { Options = UlOptions(SCCRType.Standard, 5) })));
                details.Add(new("AllProtectionOptionsHighSccr", JsonSerializer.Serialize(new UlProtectionOptions { Options = UlOptions(SCCRType.SCCR, 65) })));
            }

            ui.List("SelectionTab.ProtectionOptionsElement.Details").ItemsDetails = details;
            // A contactor is needed beside the starter when it runs with an external bypass or in fail-safe operation;
            // otherwise the line contactor is optional.
            var externalBypassOrFailsafe = ui.Bool("AdditionalFunctions.ExternalBypassOperation").Value || ui.Bool("AdditionalFunctions.SafetyFunctionality").Value;
            ui.List("SelectionTab.ContactorsList.Details").ItemsDetails =
                [new("ExternalBypassOrFailsafeOperation", externalBypassOrFailsafe.ToString()), new("ContactorOptional", (!externalBypassOrFailsafe).ToString())];
        }

        private static ChartSeriesElement Series(string name, IEnumerable<double> x, IEnumerable<double> y) =>
            new() { Name = name, X = x.ToList(), Y = y.ToList() };

        private static double Number(string text) =>
            double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : double.NaN;
    }
}
