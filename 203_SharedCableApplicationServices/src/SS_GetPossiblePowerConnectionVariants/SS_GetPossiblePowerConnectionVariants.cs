/*
 * Finds the power cable variants that can connect the selected motor to the selected converter.
 * JobFunction validates the input and returns an empty list for group drives, then reads the
 * motor's power connections and those of every selected converter product through the database
 * adapter and pairs them in BuildVariants4PowerConnections. Each pair whose basic cable order
 * numbers merge becomes one ConnectionVariantInfo. The result also carries whether the converter
 * needs a power connector, and cancellation is checked between the steps.
 */
using Shared.Cable.ApplicationServices.Common;
using Shared.Cable.DomainModel.Connections;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Cable.DomainServices.Interfaces.Database;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.TaskScheduling;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel.Commons;
using System.Diagnostics.CodeAnalysis;
using System.Threading;

namespace Shared.Cable.ApplicationServices.SS_GetPossiblePowerConnectionVariants
{
    /// <summary>
    /// - Application service to determine possible power connection variants between motor, colliding product(s) and cable.
    /// - It also calculates dependencies to the module colliding product
    /// </summary>
    public class SS_GetPossiblePowerConnectionVariants : ServiceBase<GetPossiblePowerConnectionVariantsInput, GetPossiblePowerConnectionVariantsResult>, ISS_GetPossiblePowerConnectionVariants
    {
        private const int MaxRequestTableSize = 50;

        private readonly IDBAdapterForCables _dbAdapterForCables;

        /// <summary>
        /// - constructor of the application service
        /// </summary>
        public SS_GetPossiblePowerConnectionVariants(
            IServiceInfrastructure serviceInfrastructure,
            IDBAdapterForCables dbAdapterForCables)                       
            : base(serviceInfrastructure, TaskPriority.High, MaxRequestTableSize)
        {
            _dbAdapterForCables = dbAdapterForCables;
        }

        protected override GetPossiblePowerConnectionVariantsResult JobFunction(GetPossiblePowerConnectionVariantsInput input, CancelableProgress<int> progress, CancellationToken cancelToken)
        {
            // Both early returns give an empty list and false for the power connector flag,
            // without touching the database.
            if (!CheckInputParameters(input))
            {
                return new GetPossiblePowerConnectionVariantsResult(new List<ConnectionVariantInfo>(), false);
            }

            if (input.SelectedProductInfo.SelectionInfoMotor.IsGroupDrive())
            {
                return new GetPossiblePowerConnectionVariantsResult(new List<ConnectionVariantInfo>(), false);
            }

            var motorConnections = GetPowerConnections4Motor(input.SelectedProductInfo.SelectionInfoMotor);

            // Checked between the two database reads so a cancelled request does not start the
            // converter lookup.
            cancelToken.ThrowIfCancellationRequested();

            var converterConnections = GetPowerConnections4Converter(input.SelectedProductInfo.SelectionInfoConverter);

            cancelToken.ThrowIfCancellationRequested();

            // The connector flag comes from the converter selection only, independent of how many
            // variants were found.
            var result = new GetPossiblePowerConnectionVariantsResult(BuildVariants4PowerConnections(motorConnections, converterConnections), input.SelectedProductInfo.SelectionInfoConverter.IsPowerConnectorNeeded());
            cancelToken.ThrowIfCancellationRequested();
            return result;
        }

        internal static List<ConnectionVariantInfo> BuildVariants4PowerConnections(List<PowerConnectionMotor>? connMotor, List<PowerConnectionConverter>? connConverter)
        {
            List<ConnectionVariantInfo> result = new List<ConnectionVariantInfo>();
            if (connMotor is null || connConverter is null)
            {
                return result;
            }

            // Builds the cross product of motor and converter connections, motor first: 2 motor
            // and 3 converter connections give at most 6 variants, in motor order then converter
            // order, and pairs whose basic cables do not merge are dropped.
            foreach (PowerConnectionMotor pcm in connMotor)
            {
                // Tail, extension and adapter cable are taken from the motor side only; the
                // converter connection contributes its basic cable, additional articles and hint.
                bool hasTail = pcm.CableTailLength.HasValue;
                bool extensionAllowed = pcm.IsExtensionAllowed;
                string adapterCable = pcm.AdapterCable;
                HashSet<string> motorAddArticles = pcm.BasicCableAddArticles;

                foreach (PowerConnectionConverter pcc in connConverter)
                {
                    // TryMerge combines the two basic cable order numbers; only when it succeeds
                    // is the merged number used as the variant's basic cable.
                    if (OrderNumberOperations.TryMerge(pcc.BasicCable, pcm.BasicCable, out string basicCable))
                    {
                        HashSet<string> basicCableAddArticles = pcc.BasicCableAddArticles;
                        // UnionWith adds the motor's articles into the set obtained from the
                        // converter connection, so the variant lists the articles of both ends.
                        basicCableAddArticles.UnionWith(motorAddArticles);

                        // also take over the hints
                        HashSet<string> hints = new HashSet<string>();
                        // Empty or null hints are skipped, and the HashSet keeps a hint only once
                        // when both ends give the same text.
                        if (!string.IsNullOrEmpty(pcm.Hint4BasicCable))
                        {
                            hints.Add(pcm.Hint4BasicCable);
                        }

                        if (!string.IsNullOrEmpty(pcc.Hint4BasicCable))
                        {
                            hints.Add(pcc.Hint4BasicCable);
                        }

                        result.Add(new ConnectionVariantInfo(hasTail, extensionAllowed, hints, new ConnectionCableRefs(basicCable, adapterCable, basicCableAddArticles)));
                    }
                }
            }

            return result;
        }

        internal List<PowerConnectionMotor> GetPowerConnections4Motor(ISelectedMotorInfo? selectedMotorInfo)
        {
            // No motor info means no database lookup and an empty list.
            if (selectedMotorInfo is null)
            {
                return new List<PowerConnectionMotor>();
            }

            // Splits the motor identifier for power connections into the order number and short
            // options that the database query takes.
            OrderNumberOperations mli = new OrderNumberOperations(selectedMotorInfo.GetMotorIdentifier4PowerConn());
            string mliOrderNumber = mli.GetOrderNumber();
            string mliOptionsShort = mli.GetShortOptionsAsString();

            return _dbAdapterForCables.GetPowerConnections4Motor(mliOrderNumber, mliOptionsShort);
        }

        internal List<PowerConnectionConverter> GetPowerConnections4Converter(ISelectedConverterInfo? selectedConverterInfo)
        {
            List<PowerConnectionConverter> result = new List<PowerConnectionConverter>();
            if (selectedConverterInfo is null)
            {
                return result;
            }

            // Each selected converter product is queried on its own and the lists are
            // concatenated; a null answer from the database adds nothing.
            foreach (var selectedProduct in selectedConverterInfo.GetSelectedProducts())
            {
                OrderNumberOperations cli = new OrderNumberOperations(selectedProduct);
                string cliOrderNumber = cli.GetOrderNumber();
                string cliOptionsShort = cli.GetShortOptionsAsString();
                List<PowerConnectionConverter>? converterConnections = _dbAdapterForCables.GetPowerConnections4Converter(cliOrderNumber, cliOptionsShort);
                if (converterConnections != null) result.AddRange(converterConnections);
            }

            return result;
        }

        internal static bool CheckInputParameters(GetPossiblePowerConnectionVariantsInput? input)
        {
            if (input is null)
            {
                return false;
            }

            // Motor and converter info must both be present, and the converter must have a product
            // selected.
            if (input.SelectedProductInfo?.SelectionInfoMotor is null)
            {
                return false;
            }

            if (input.SelectedProductInfo?.SelectionInfoConverter is null)
            {
                return false;
            }

            if (!input.SelectedProductInfo.SelectionInfoConverter.IsProductSelected())
            {
                return false;
            }

            return true;
        }
    }
}
