namespace Cyravex.SelectionTool.Business.Rules.Base.ControlElements
{
    using System.Linq;
    using Cyravex.Business.SelectionTool.Model;
    using Cyravex.Business.Rules;
    using Rule;

    /// <summary>
    /// Rule to check if a value key selector needs a separate click values before the selection can be confirmed
    /// </summary>
    public abstract class BaseColorSelectableInfoRule : PureBaseDeviceRule, IAcknowledgeableRule
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseColorSelectableInfoRule"/> class.
        /// </summary>
        protected BaseColorSelectableInfoRule()
        {
            // An Info rule that also implements IAcknowledgeableRule, so the user confirms it
            // rather than having it block the selection.
            RuleType = "Info";
        }

        /// <summary>
        /// Called when a new device is selected.
        /// </summary>
        /// <param name="deviceGraph">The device graph.</param>
        protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
        {
            // Every selected graph is queued unconditionally, and the real check is deferred to
            // Then.
            WhenResults.Add(new RuleConstraint(deviceGraph, this));
        }

        /// <summary>
        /// Execute rule code.
        /// </summary>
        public override void Then()
        {
            foreach (var input in GetWhenResultObjects<ISolutionGraph>())
            {
                var device = GetDevice(input);

                // A single color-selectable article anywhere in the device's racks raises one
                // violation for the device. A device with none raises nothing.
                if (device.GetArticlesAllPluggedInRacks<Article>(SolutionGraph).ToList().Where(IsColorSelectable).Any())
                    ConstraintViolations.Add(new RuleConstraintViolation { Object = device, Rule = this });
            }
        }

        /// <summary>
        /// Checks whether an module is member of the color selectable article group
        /// </summary>
        /// <param name="module">The module to check</param>
        /// <returns><see langword="true"/>, when the module is ColorSelectable, <see langword="false" /> otherwise</returns>
        private bool IsColorSelectable(Article module)
        {
            return ProductService.IsMemberOfArticleGroup(module.Mlfb, "ColorSelectable");
        }
    }
}
