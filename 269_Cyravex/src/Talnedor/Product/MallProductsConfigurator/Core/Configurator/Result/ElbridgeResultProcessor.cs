/*
 * Finds one JSON object in a configurator result string and deserializes it as an
 * ElbridgeConfigurationResult. Its items become DtMlfb entries and its configuration URL becomes
 * the save data. CreateOrUpdateMallProductsArticleCommand then runs for the given device with that
 * data, and the same argument is returned. When the text holds no match or several, null comes
 * back and no command runs.
 */
using Cyravex.Talnedor.Product.MallProductsConfigurator.Core.ValueObjects;
using Cyravex.Base.Prism.SelectionTool.Commands;
using Cyravex.Base.Prism.SelectionTool.Commands.Business;
using Cyravex.Base.Prism.SelectionTool.Commands.Business.ValueObjects;
using Cyravex.Business.SelectionTool.Model;
using Newtonsoft.Json;
using System.Linq;
using System.Text.RegularExpressions;

namespace Cyravex.Talnedor.Product.MallProductsConfigurator.Core.Configurator.Result
{
    internal class ElbridgeResultProcessor : IResultProcessor
    {
        /// <summary>
        /// Without Singleline the dots stop at line breaks, so the JSON must sit on one line;
        /// because the dots are greedy, a match runs from the first brace to the last brace on the
        /// line holding the quoted ITEM.
        /// </summary>
        private const string ElbridgePattern = "\\{.*\\\"ITEM\\\".*\\}";

        public DtConfigurationResultArgument ProcessResult(string result, Device forDevice)
        {
            var toProcess = Parse(result);
            if (toProcess == null)
            {
                return null;
            }

            Process(toProcess, forDevice);

            return toProcess;
        }

        private static DtConfigurationResultArgument Parse(string result)
        {

            MatchCollection matchCollection = Regex.Matches(result, ElbridgePattern);
            if (matchCollection.Count != 1)
            {
                return null;
            }

            // Invalid JSON makes Json.NET throw, and the exception propagates out of
            // ProcessResult.
            var data = JsonConvert.DeserializeObject<ElbridgeConfigurationResult>(matchCollection[0].Value);

            return ConvertTo(data);
        }

        private static DtConfigurationResultArgument ConvertTo(ElbridgeConfigurationResult elbridgeConfigurationResult)
        {
            var mlfbs = elbridgeConfigurationResult.Items.Select(result => new DtMlfb()
            {
                Quantity = result.Quantity,
                Mlfb = result.Mlfb,
                ConfigId = result.ConfigId
            });

            return new DtConfigurationResultArgument()
            {
                ExtractedMlfbs = mlfbs.ToList(),
                ExtractedSaveData = elbridgeConfigurationResult.ConfigurationUrl
            };
        }

        private static void Process(DtConfigurationResultArgument resultData, Device forDevice)
        {
            new CreateOrUpdateMallProductsArticleCommand
            {
                CurrentDevice = forDevice,
                ExtractedMlfbs = resultData.ExtractedMlfbs,
                ExtractedSaveData = resultData.ExtractedSaveData,
                IsCompleted = true
            }
            .Execute(null);
        }

    }
}
