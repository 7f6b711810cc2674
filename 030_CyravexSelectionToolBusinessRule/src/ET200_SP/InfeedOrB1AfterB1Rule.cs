using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using System.Linq;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    /// <summary>
    /// Error when a run of B1 base units at the start of the rack is followed by a module whose
    /// base unit is not B1 and has no power infeed.
    /// </summary>
    public class InfeedOrB1AfterB1Rule : BaseDeviceRuleEt200Sp
    {
        public InfeedOrB1AfterB1Rule()
        {
            RuleType = "Error";
        }

        protected override void OnDeviceSelected(Device device)
        {
            base.OnDeviceSelected(device);

            // Rack
            var rackArticle = device.GetArticlesUnplugged<Rack>(SolutionGraph).FirstOrDefault();
            if (rackArticle == null)
                return;

            // Prüfen, ob Master-CPU eine IM-Schnittstelle hat (Slot 1 => IM, Slot 0 => CPU), dann fängt der Berechnung bei Slot 2 an, ansonsten bei Slot 1.
            var cpuImArticle = rackArticle.GetPluggedModules(SolutionGraph).FirstOrDefault(m =>
                Et200SpHelper.IsCpuModule(ProductService, m.Mlfb));

            // Slot 0 holds the CPU; when a CPU module is plugged, slot 1 is skipped as the
            // interface, so the check starts one slot later.
            var cpuImSlot = cpuImArticle != null ? "1" : "0";

            // Machine-Check
            var orderBySlots = rackArticle.GetSlots(SolutionGraph)
                .Where(s => !s.Name.Equals("100") && !s.Name.Equals(cpuImSlot))
                .OrderBy(s => s.SlotPositionInRack).ToList();
            // Throws if no slot is left after filtering, since indexing the empty list fails.
            var firstSlot = orderBySlots[0].PluggedModule(SolutionGraph);

            // The rule only applies when the first checked slot carries a B1 base unit.
            if (!IsBuTypeB1(firstSlot)) return;
            foreach (var slot in orderBySlots.Select(slot => slot.PluggedModule(SolutionGraph)))
            {
                // An empty slot ends the check; modules after a gap are not examined.
                if (slot == null)
                    return;

                if (!IsBuTypeB1(slot))
                {
                    // A non-B1 base unit with infeed starts a new potential group, so the whole
                    // check passes from here on.
                    if (HasInfeed(slot))
                        return;

                    // No return follows, so each further non-B1 unit without infeed before an
                    // infeed unit adds another violation.
                    ConstraintViolation(device);
                }
            }
        }

        /// <summary>
        /// Einspeisung = Mit ? Yes:No. Suche nach dem Basiselement, dann schaue dir die Einspeisung an.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns>
        ///   <c>true</c> if the specified article has infeed; otherwise, <c>false</c>.
        /// </returns>
        private bool HasInfeed(Article article)
        {
            // Only the first sub-article in the "BaseUnit" group is inspected; a null article
            // counts as no infeed.
            var baseModel = article?.GetSubArticles<Article>(SolutionGraph).FirstOrDefault(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "BaseUnit"));

            if (baseModel == null)
                return false;

            var infeedProperty = ProductService.GetArticlePropertyValue(baseModel.Mlfb, "Einspeisung");

            // Wenn Einspeisung = Ja, dann kommt hier "Mit" zurück.
            return infeedProperty?.AsString(null, false) == "Mit";
        }

        /// <summary>
        /// Constraints the violation.
        /// </summary>
        /// <param name="device">The device.</param>
        private void ConstraintViolation(Device device)
        {
            ConstraintViolations.Add(new RuleConstraintViolation
            {
                Object = device,
                Rule = this
            });

            FactLocator.Retract(device);
        }

        /// <summary>
        /// IsBuTypeB1s the specified article.
        /// </summary>
        /// <param name="article">The article.</param>
        /// <returns></returns>
        private bool IsBuTypeB1(Article article)
        {
            // A module without a base unit is treated as not B1.
            var baseModel = article?.GetSubArticles<Article>(SolutionGraph)
                .FirstOrDefault(a => ProductService.IsMemberOfArticleGroup(a.Mlfb, "BaseUnit"));

            if (baseModel == null)
                return false;

            return ProductService
                       .GetArticlePropertyValue(baseModel.Mlfb, "BuType").AsString(null, false) ==
                   "B1";
        }

        /// <summary>wird beim ausführen der compilierten Regel aufgerufen </summary>
        public override bool When()
        {
            if (!base.When())
                return false;

            var iterateDevices = IterateDevices(d => d.DeviceTypeId == "ET200_SP");
            return iterateDevices;
        }
    }
}
