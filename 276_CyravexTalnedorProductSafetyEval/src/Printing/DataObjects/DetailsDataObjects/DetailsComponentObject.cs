using System.Collections.Generic;
using Cyravex.Plugin;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Annotations;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Data;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Printing.DataObjects.DetailsDataObjects;

/// <summary>
///     A <see cref="DataObjectBase" /> providing properties that represent the properties of a component within in a
///     safety function of the plugin safety report details.
/// </summary>
public class DetailsComponentObject : DataObjectBase
{
    /// <summary>
    ///     Initializes a new instance of the <see cref="DetailsComponentObject" /> class.
    /// </summary>
    /// <param name="cultureProvider">The culture information.</param>
    /// <param name="localization">The localization.</param>
    public DetailsComponentObject(ICultureProvider cultureProvider, ILocalization localization)
        : base(cultureProvider, localization)
    {
    }

    /// <summary>
    ///     Gets a list of block infos.
    /// </summary>
    /// <value>
    ///     The block infos.
    /// </value>
    [UsedImplicitly]
    public List<InfoRow> BlockInfos { get; } = new();

    /// <summary>
    ///     Gets the text of block infos title.
    /// </summary>
    /// <value>
    ///     The block infos title text.
    /// </value>
    [UsedImplicitly]
    public string BlockInfosTitle { get; protected set; }

    /// <summary>
    ///     Gets a list of component infos.
    /// </summary>
    /// <value>
    ///     The component infos.
    /// </value>
    [UsedImplicitly]
    public List<InfoRow> ComponentInfos { get; } = new();

    /// <summary>
    ///     Gets the text of component infos title.
    /// </summary>
    /// <value>
    ///     The component infos title text.
    /// </value>
    [UsedImplicitly]
    public string ComponentInfosTitle { get; protected set; }

    /// <summary>
    ///     Gets the byte array of graphic.
    /// </summary>
    /// <value>
    ///     The graphic.
    /// </value>
    [UsedImplicitly]
    public byte[]? Graphic { get; protected set; }

    /// <summary>
    ///     Gets a value indicating whether the component is on block level.
    /// </summary>
    /// <value>
    ///     <see langword="true" /> if the component is on block level; otherwise, <see langword="false" />.
    /// </value>
    [UsedImplicitly]
    public bool IsBlock { get; protected set; }

    /// <summary>
    ///     Gets the text of result infos title.
    /// </summary>
    /// <value>
    ///     The result infos title text.
    /// </value>
    [UsedImplicitly]
    public string ResultInfosTitle { get; protected set; }

    /// <summary>
    ///     Gets a list of result infos.
    /// </summary>
    /// <value>
    ///     The result infos.
    /// </value>
    [UsedImplicitly]
    public List<InfoRow> ResultInfos { get; } = new();

    /// <summary>
    ///     Gets a list of safety infos.
    /// </summary>
    /// <value>
    ///     The safety infos.
    /// </value>
    [UsedImplicitly]
    public List<InfoRow> SafetyInfos { get; } = new();

    /// <summary>
    ///     Gets the text of safety infos title.
    /// </summary>
    /// <value>
    ///     The safety infos title text.
    /// </value>
    [UsedImplicitly]
    public string SafetyInfosTitle { get; protected set; }

    /// <summary>
    ///     Gets the title.
    /// </summary>
    /// <value>
    ///     The title.
    /// </value>
    [UsedImplicitly]
    public string Title { get; protected set; }
}
