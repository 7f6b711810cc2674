// Stand-in for the service interfaces and small model types of the soft-starter tool (STS_3RW) that
// the host hands to the engine or reads from it.
namespace STS_3RW.Model.Application
{
    public enum StsApplicationPlatform
    {
        StartUpWin32,
        Web
    }
}

namespace STS_3RW.Presenter.Interface
{
    public interface IOrderSoftStarterService
    {
        void Order(string url);
    }

    public interface IExcelTemplateReadingService
    {
        bool IsMinimumRequiredExcelInstalled { get; }
    }

    public interface IMotorTemplateReadingService
    {
        IEnumerable<object> GetMotorData(string filePath);
    }

    public interface ILoadTemplateReadingService
    {
        IEnumerable<object> GetLoadData(string filePath);
    }
}

namespace STS_3RW.View.ViewModel
{
    /// <summary>Content of a simulation report: project name and report lines.</summary>
    public class ReportModel
    {
        public string ProjectName { get; set; }

        public IList<string> Lines { get; set; } = new List<string>();
    }
}

namespace STS_3RW.ViewAbstraction
{
    using STS_3RW.View.ViewModel;

    public interface IShowHelpService
    {
        void OpenHelpFileWindow(string activeLanguage, string topic, Action action);
    }

    public interface IReportHandler
    {
        void HandleReportContent(string projectName, string reportContent, ReportModel model, Action errorAction);
    }
}

namespace STS_3RW.Model
{
    /// <summary>IEC coordination type that the protection options are asked for.</summary>
    public enum CoordinationType
    {
        Type1,
        Type2
    }

    public enum SCCRType
    {
        /// <summary>Standard short-circuit current rating.</summary>
        Standard,

        /// <summary>High short-circuit current rating.</summary>
        SCCR
    }
    /// <summary>A load of the soft-starter tool (the designer names this type to find the tool's assembly for its DLL check).</summary>
    public class Load
    {
    }

    /// <summary>System of units that the soft-starter tool is started with (its name is handed to the boot loader).</summary>
    public enum MetricSystem
    {
        IEC,
        Nema,
        Metric
    }
}

namespace STS_3RW.Model.Enums
{
    public enum ProtectionDeviceType
    {
        CircuitBreaker,
        FullMotorProtector,
        Fuse,
        SemiConductorFuse,
        // UL soft-starter feeder components that 089's FeederUlSoftStarterConfigureViewModel looks up in the protection options.
        BypassUnit,
        CircuitBreakerProtectionRelay
    }
}

namespace STS_3RW.Model.FeederComponents
{
    using STS_3RW.Model.Enums;

    public class ProtectionDevice
    {
        public string ArticleNumber { get; set; }

        public ProtectionDeviceType ProtectionDeviceType { get; set; }
    }

    /// <summary>What every protection option gives: the device, how many of it, and the prospective current Iq.</summary>
    public interface IProtectionOption
    {
        ProtectionDevice Device { get; }

        int Count { get; }

        double Iq { get; }
    }

    /// <summary>One way to protect the soft starter: a device (times Count) up to the prospective current Iq.</summary>
    public class ProtectionOption : IProtectionOption
    {
        public ProtectionDevice Device { get; set; }

        public int Count { get; set; }

        public double Iq { get; set; }

        public ProtectionDevice SemiConductorFuse { get; set; }

        public int SemiConductorFuseCount { get; set; }
    }

    /// <summary>Protection options of the selected soft starter for one IEC coordination type.</summary>
    public class IecProtectionOptions
    {
        public List<ProtectionOption> Options { get; set; } = new();
    }

    /// <summary>One UL protection of the soft starter: a device (times Count) rated up to MaxCurrent, for an SCCR type at Iq.</summary>
    public class UlProtectionOption : IProtectionOption
    {
        public ProtectionDevice Device { get; set; }

        public int Count { get; set; }

        public double Iq { get; set; }

        public double MaxCurrent { get; set; }

        public STS_3RW.Model.SCCRType SccrType { get; set; }
    }

    /// <summary>Protection options of the selected soft starter for one SCCR type.</summary>
    public class UlProtectionOptions
    {
        public List<UlProtectionOption> Options { get; set; } = new();
    }
}

namespace STS_3RW.Presenter.Events
{
    /// <summary>Published when the load input switches between load class and load type.</summary>
    public class SimulationTypeChanged
    {
        public SimulationTypeChanged(bool isSimulationBasedOnLoadClass)
        {
            IsSimulationBasedOnLoadClass = isSimulationBasedOnLoadClass;
        }

        public bool IsSimulationBasedOnLoadClass { get; }
    }
}

namespace STS_3RW.Core
{
    /// <summary>Process-wide publish/subscribe of presenter events by event type.</summary>
    public class EventAggregator
    {
        private readonly Dictionary<Type, List<Delegate>> handlers = new();

        public static EventAggregator Instance { get; } = new();

        public void Subscribe<T>(Action<T> handler)
        {
            lock (handlers)
            {
                if (!handlers.TryGetValue(typeof(T), out var list)) handlers[typeof(T)] = list = new List<Delegate>();
                list.Add(handler);
            }
        }

        public void Unsubscribe<T>(Action<T> handler)
        {
            lock (handlers)
            {
                if (handlers.TryGetValue(typeof(T), out var list)) list.Remove(handler);
            }
        }

        public void Publish<T>(T message)
        {
            Delegate[] targets;
            lock (handlers)
            {
                targets = handlers.TryGetValue(typeof(T), out var list) ? list.ToArray() : Array.Empty<Delegate>();
            }

            foreach (var target in targets) ((Action<T>)target)(message);
        }
    }
}
