/*
 * Builds the report details entry for one safety function: a numbered title and three subsystem
 * entries, one each for the function's detection, evaluation and reaction groups. Each subsystem
 * receives the same numbering prefix, its own index, the area's safety standard and the shared
 * services.
 */
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Model;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Annotations;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer;
using Cyravex.Plugin;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing.DataObjects.DetailsDataObjects
{
    public class DetailsFunctionObject : DataObjectBase
    {
        /// <summary>
        /// baseCount, areaCount and functionCount are used in the title and are also passed
        /// unchanged to every subsystem, together with that subsystem's fixed index.
        /// </summary>
        public DetailsFunctionObject(int                         baseCount,
                                     int                         areaCount,
                                     int                         functionCount,
                                     Business.Model.Function     function,
                                     Area                        area,
                                     IControlRenderer            renderer,
                                     ISafetyEvaluationExplorer   explorer,
                                     ISelectionProvider          selection,
                                     ICultureProvider            cultureProvider,
                                     ITranslatorFactory          translatorFactory,
                                     IReadOnlyGraph              graph,
                                     IMessageViewer              messageViewer,
                                     ILocalization               localization) : base(cultureProvider, localization)
        {
            // With counts 3, 2 and 5 and a function named Stop, the title reads "3.2.5 Stop".
            Title = $"{baseCount}.{areaCount}.{functionCount} {function.Name}";

            // The subsystems are added in a fixed order, detection, evaluation and reaction, with
            // indexes 1, 2 and 3; the list keeps that order. Each subsystem gets only its own
            // group list, and the resource key names its heading.
            Subsystems.Add(new DetailsSubsystemObject(
                               baseCount,
                               areaCount,
                               functionCount,
                               1,
                               function,
                               function.DetectionGroups,
                               "SafetyEvaluation.Report.Details.Subsystem.Detection",
                               area.Standard,
                               renderer, explorer, selection, 
                               cultureProvider,
                               translatorFactory, 
                               graph, messageViewer, localization));

            Subsystems.Add(new DetailsSubsystemObject(
                               baseCount,
                               areaCount,
                               functionCount,
                               2,
                               function,
                               function.EvaluationGroups,
                               "SafetyEvaluation.Report.Details.Subsystem.Evaluation",
                               area.Standard,
                               renderer, explorer, selection, 
                               cultureProvider,
                               translatorFactory, 
                               graph, messageViewer, localization));

            // The reaction subsystem is the third and last entry; it passes the same standard and
            // services as the other two.
            Subsystems.Add(new DetailsSubsystemObject(
                               baseCount,
                               areaCount,
                               functionCount,
                               3,
                               function,
                               function.ReactionGroups,
                               "SafetyEvaluation.Report.Details.Subsystem.Reaction",
                               area.Standard,
                               renderer, explorer, selection, 
                               cultureProvider,
                               translatorFactory,
                               graph, messageViewer, localization));
        }

        [UsedImplicitly]
        public string Title { get; }

        /// <summary>
        /// After construction this list holds exactly the three entries added above; the getter
        /// still exposes it as a mutable list.
        /// </summary>
        [UsedImplicitly]
        public List<DetailsSubsystemObject> Subsystems { get; } = new List<DetailsSubsystemObject>();
    }
}
