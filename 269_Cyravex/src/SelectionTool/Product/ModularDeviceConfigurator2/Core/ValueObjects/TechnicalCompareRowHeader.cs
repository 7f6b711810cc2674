/*
 * Row header for the technical comparison. It resolves its localized text once from the structure
 * object's id. Header type and indentation are read live from that object until Reset clears it.
 */
using System;
using Cyravex.Base.Locale;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.ValueObjects;
using Cyravex.ServiceLocation;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;

public class TechnicalCompareRowHeader
{
	private string                      _languageSpecificText;
	private ITechnicalStructureObject _technicalStructureObject;
	private string                      _textId;

	public TechnicalCompareRowHeader(ITechnicalStructureObject technicalStructureObject)
	{
		_technicalStructureObject = technicalStructureObject;
		// A null structure object makes this dereference throw.
		_textId                   = technicalStructureObject.Id;
		GetLanguageSpecificText();
	}

	public bool IsHeaderType =>
		_technicalStructureObject != null && _technicalStructureObject.Type == TechnicalStructureTypes.Header;

	/// <summary>
	/// Falls back to level 0 after Reset; IsHeaderType then reads false.
	/// </summary>
	public int StructureLevel => _technicalStructureObject?.Indentation ?? 0;

	private void GetLanguageSpecificText()
	{
		// An empty id skips the lookup and leaves the text null, so ToString returns null.
		if (string.IsNullOrEmpty(_textId))
			return;

		var culture = ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture;
		var text = ServiceLocator.Current.GetInstance<IProductService>().GetTechnicalText(_textId, culture);

		_languageSpecificText = text;
	}

	public void Reset()
	{
		_textId                   = null;
		_technicalStructureObject = null;
		_languageSpecificText     = null;
	}

	/// <summary>
	/// Returns the text resolved at construction, or null after Reset.
	/// </summary>
	public override string ToString() => _languageSpecificText;
}
