using System;
using System.Collections.Generic;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Expressions
{
    using System.Runtime.Serialization;

    /// <summary>
    ///     Represents a class that stores conditions of a feature and the matching feature mode
    /// </summary>
    [DataContract(Name="Features")]
    public sealed class FeatureConditions
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="FeatureConditions"/> class.
        /// </summary>
        /// <param name="conditions">List of <see cref="FeatureModeConditions"/>.</param>
        /// <param name="forFeature">The guid of the feature.</param>
        /// <param name="displayName">The display name of the feature.</param>
        public FeatureConditions(List<FeatureModeConditions> conditions, Guid forFeature, string displayName = null)
        {
            // The list is kept by reference, not copied; a null argument replaces the empty
            // default list.
            ForFeature = forFeature;
            FeatureModeConditions = conditions;
            DisplayName = displayName;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="FeatureConditions"/> class.
        /// </summary>
        public FeatureConditions()
        {
        }

        /// <summary>
        ///     Gets or sets the list of <see cref="FeatureModeConditions" />.
        /// </summary>
        [DataMember]
        public List<FeatureModeConditions> FeatureModeConditions { get; set; } = new List<FeatureModeConditions>();

        /// <summary>
        ///     Gets or sets the feature guid for which this expression should be evaluated.
        /// </summary>
        [DataMember]
        public Guid ForFeature { get; set; }

        /// <summary>
        ///     Gets or sets the display name of the feature.
        /// </summary>
        [DataMember]
        public string DisplayName { get; set; }
    }

    /// <summary>
    ///     Represents a class to store a feature mode guid and matching condition.
    /// </summary>
    [DataContract]
    public sealed class FeatureModeConditions : IEvaluateable
    {
        /// <summary>
        ///     Initializes a new instance of the <see cref="FeatureModeConditions" /> class.
        /// </summary>
        /// <param name="condition">The condition to fulfill to activate this <see cref="FeatureModeConditions"/>.</param>
        /// <param name="forFeatureMode">The guid of the feature mode.</param>
        /// <param name="priority">The priority of this instance.</param>
        /// <param name="displayName">The display name of the feature.</param>
        public FeatureModeConditions(IEvaluateable condition, Guid forFeatureMode, int priority, string displayName = null)
        {
            // Priority is only stored here; how it orders the modes is decided by the caller.
            ForFeatureMode = forFeatureMode;
            Condition = condition;
            Priority = priority;
            DisplayName = displayName;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="FeatureModeConditions" /> class.
        /// </summary>
        public FeatureModeConditions()
        {
        }

        /// <summary>
        ///     Gets or sets the guid of the mode of a feature.
        /// </summary>
        [DataMember]
        public Guid ForFeatureMode { get; set; }

        /// <summary>
        ///     Gets or sets the condition.
        /// </summary>
        [DataMember]
        public IEvaluateable Condition { get; set; }

        /// <summary>
        ///     Gets or sets the priority of this instance.
        /// </summary>
        [DataMember]
        public int Priority { get; set; }

        /// <summary>
        ///     Gets or sets the display name of the feature mode.
        /// </summary>
        [DataMember]
        public string DisplayName { get; set; }

        /// <inheritdoc cref="IEvaluateable.Evaluate"/>
        public bool Evaluate(IServiceLocator serviceLocator)
        {
            // A missing condition counts as satisfied, so a mode without a condition always
            // matches.
            return Condition?.Evaluate(serviceLocator) ?? true;
        }
    }
}
