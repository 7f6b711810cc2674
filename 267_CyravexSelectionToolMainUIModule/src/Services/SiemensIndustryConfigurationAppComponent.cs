// The start's industry-configuration mode (a caller program starts the tool with -siemensindustryconfiguration and its attributes), written from its callers.
using Cyravex.Base.SelectionTool;
using Cyravex.Base.Windows.Prism.Dialogs;

namespace Cyravex.SelectionTool.MainUIModule
{
    public class SiemensIndustryConfigurationAppComponent : ISiemensIndustryConfigurationAppComponent
    {
        private readonly List<KeyValuePair<string, string>> _callerAttributes = new();

        /// <summary>
        /// Active when the start arguments hold the switch; the arguments after it of the form name=value are the
        /// caller's attributes (for example name=PlantTool, which the close menu shows).
        /// </summary>
        public SiemensIndustryConfigurationAppComponent(string[] startArguments, IDialogService dialogService)
        {
            var arguments = startArguments ?? [];
            var switchIndex = Array.FindIndex(arguments, argument =>
                string.Equals(argument, BootstrapperBase.SiemensIndustryConfigurationParameter, StringComparison.OrdinalIgnoreCase));
            IsActive = switchIndex >= 0;
            if (!IsActive)
            {
                return;
            }

            foreach (var argument in arguments.Skip(switchIndex + 1).TakeWhile(argument => !argument.StartsWith('-')))
            {
                var separator = argument.IndexOf('=');
                if (separator > 0)
                {
                    _callerAttributes.Add(new KeyValuePair<string, string>(argument[..separator], argument[(separator + 1)..]));
                }
            }
        }

        public IEnumerable<KeyValuePair<string, string>> CallerAttributes => _callerAttributes;

        public bool HasValues => _callerAttributes.Count > 0;

        public bool IsActive { get; }
    }
}
