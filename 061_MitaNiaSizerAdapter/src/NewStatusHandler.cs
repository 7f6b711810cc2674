using System.Globalization;
using System.Text;
using com.siemens.mlfw.existproductfinder;
using MitaNia.SizerAdapter.Models;
using Siemens.Sizer.ConfigurationEngineInterface;

namespace MitaNia.SizerAdapter
{
    /// <summary>
    /// Checks whether a primary order number is still a product under a config context: the
    /// context is turned into pseudo options (ContextHandler) and the order number together with
    /// them must complete to an existing product (ExistProductFinder on the default models).
    /// </summary>
    public class NewStatusHandler
    {
        private readonly string primaryOrderNumber;
        private readonly string baseTypeOrderNumber;
        private readonly IConfigContext configContext;
        private readonly global::SizerAdapter.StaticUtils staticUtils;

        public NewStatusHandler(string primaryOrderNumber, IConfigContext configContext, global::SizerAdapter.StaticUtils staticUtils, string baseTypeOrderNumber)
        {
            this.primaryOrderNumber = primaryOrderNumber;
            this.configContext = configContext;
            this.staticUtils = staticUtils;
            this.baseTypeOrderNumber = baseTypeOrderNumber;
        }

        /// <summary>
        /// Valid when the order number with the context's options exists; Invalid, with the
        /// options named in the message, when it does not; Invalid with the order number message
        /// when the order number cannot be read at all.
        /// </summary>
        public IConfigurationStatus validate(CultureInfo cultureInfo)
        {
            try
            {
                if (configContext?.ContextDictionary != null)
                {
                    ContextHandler.SetOptionsByContext(configContext, new OrderNumbers(primaryOrderNumber, null, baseTypeOrderNumber ?? primaryOrderNumber), false, staticUtils);
                }
                var defaultModels = staticUtils.GetDefaultModels();
                var code = new StringBuilder(primaryOrderNumber.Trim().Split(' ')[0].Split('+')[0]);
                foreach (string option in staticUtils.ContextOptions.Distinct().OrderBy(o => o))
                {
                    code.Append('+').Append(option);
                }
                if (ExistProductFinder.complete(code.ToString(), defaultModels.Item1, defaultModels.Item2, defaultModels.Item3, defaultModels.Item4) != null)
                {
                    return new ConfigurationStatus(primaryOrderNumber, new ResultStatus(ResultState.Valid, string.Empty), null);
                }
                var message = staticUtils.ResourceManager.GetString("ContextOptions_Not_Valid", cultureInfo) + string.Join(", ", staticUtils.ContextOptions);
                return new ConfigurationStatus(primaryOrderNumber, new ResultStatus(ResultState.Invalid, message), null);
            }
            catch (Exception)
            {
                return new ConfigurationStatus(primaryOrderNumber, new ResultStatus(ResultState.Invalid, staticUtils.ResourceManager.GetString("Mlfb_Not_Valid", cultureInfo)), null);
            }
        }
    }
}
