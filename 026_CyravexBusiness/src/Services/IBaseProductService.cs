/*
 * Product data lookups: a text for an identifier in a culture, unit-bearing property values for a
 * set of identifiers under current filter properties, one property value by id and key, and a
 * property's unit.
 */
using System.Collections.Generic;
using System.Globalization;
using Cyravex.Shared.Units;

namespace Cyravex.Business.Services
{
  public interface IBaseProductService
  {
    string GetIdText(string identifiable, CultureInfo cultureInfo, bool searchTechnicalValueTexts = false);

    IEnumerable<IdentifiableKeyValuePair<string, string, ValueWithUnit>> GetPropertiesFromIdentifiables(IEnumerable<string> identifiables, IEnumerable<string> currentFilterProperties, bool includeTechnicalData = false);

    ValueWithUnit GetPropertyValueById(string id, string propertyKey, bool includeTechnicalData = false);
    Unit GetUnit(string propertyKey);
  }
}
