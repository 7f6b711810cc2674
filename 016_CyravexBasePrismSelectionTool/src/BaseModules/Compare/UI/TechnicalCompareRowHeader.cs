/*
 * A row header for a technical compare table, built from one technical structure object. It
 * exposes the object's structure key, whether the row is a heading row, its indentation level and
 * its numeric range item keys. It displays localised technical text. The services are passed in by
 * the caller, and the constructor reads the key and text id straight from the object.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Locale;
using Cyravex.Business.Services;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.ValueObjects;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.UI;

internal class TechnicalCompareRowHeader
{ 
    private readonly ITechnicalStructureObject _technicalStructureObject;
    private readonly IProductService _productService;
    private readonly ILocaleAppComponent _localeAppComponent;
    private readonly string _textId;

    public TechnicalCompareRowHeader(ITechnicalStructureObject technicalStructureObject, IProductService productService,
                                     ILocaleAppComponent localeAppComponent)
    {
        _technicalStructureObject = technicalStructureObject;
        _productService = productService;
        _localeAppComponent = localeAppComponent;

        ComparePropertyKey = technicalStructureObject.StructureKey;
        _textId = technicalStructureObject.Id;
    }

    public string ComparePropertyKey { get; }

    public bool IsHeaderType => _technicalStructureObject?.Type == TechnicalStructureTypes.Header;

    /// <summary>
    /// True only when there are at least two range items; a single item or a null list gives false.
    /// </summary>
    public bool IsRangeType => _technicalStructureObject?.NumericRangeItems?.Skip(1)
                                                        .Any() ?? false;

    /// <summary>
    /// A null object or a null list yields an empty sequence instead of null.
    /// </summary>
    public IEnumerable<string> RangePropertyKeys => _technicalStructureObject?.NumericRangeItems ?? Enumerable.Empty<string>();

    /// <summary>
    /// A missing object counts as level 0, which the padding converter shows with the default left
    /// padding.
    /// </summary>
    public int StructureLevel => _technicalStructureObject?.Indentation ?? 0;

    public override string ToString()
    {
        // Without a text id the structure key is shown as is.
        return !string.IsNullOrEmpty(_textId) ? _productService.GetTechnicalText(_textId, _localeAppComponent.CurrentCulture) : ComparePropertyKey;
    }
}
