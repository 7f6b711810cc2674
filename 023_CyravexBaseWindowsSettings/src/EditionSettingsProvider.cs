/*
 * Reads and writes named edition properties stored in IAppSettings.EditionSettings as "key:value"
 * strings, converting between those strings and a private key/value Item. Changing a property
 * removes the old "key:value" entry and then adds the new one.
 */
using System;
using Cyravex.Base.Authentication;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Windows.Settings {

  public class EditionSettingsProvider : IEditionSettingsProvider {
    public const char Delimiter = ':';
    private readonly IAppSettings _appSettings;

    public EditionSettingsProvider() {
      _appSettings = ServiceLocator.Current.GetInstance<IAppSettings>();
    }

    public string GetProperty(string property) {
      foreach (var stringValue in _appSettings.EditionSettings) {
        var item = Map(stringValue);
        // Entries that map to null are skipped and the first matching key wins, so "mode:pro"
        // returns "pro" for "mode".
        if (item?.Key == property) {
          return item.Value;
        }
      }
      return null;
    }

    private static string Map(Item item) {
      return item.Key + Delimiter + item.Value;
    }

    private static Item Map(string stringValue) {
      var splitted = stringValue.Split(Delimiter);
      // "a:b:c" splits into three parts and "a" into one, so both map to null.
      if (splitted.Length != 2) {
        return null;
      }
      return new Item(splitted[0], splitted[1]);
    }

    public void SetProperty(string property, string value) {
      var currentValue = GetProperty(property);
      if (currentValue == value) {
        return;
      }
      // A null value makes the Item constructor throw, so a property cannot be set to null; it throws
      // before the old setting is removed, which is then kept.
      var newItem = Map(new Item(property, value));
      if (currentValue != null) {
        var itemToRemove = Map(new Item(property, currentValue));
        _appSettings.RemoveEditionSetting(itemToRemove);
      }

      _appSettings.AddEditionSetting(newItem);

    }

    private sealed class Item {

      public Item(string key, string value) {
        // A delimiter inside the key or value would break the two-part split when read back.
        if (key.Contains(Delimiter.ToString()) || value.Contains(Delimiter.ToString())) {
          throw new ArgumentException("key or value is not correct");
        }
        Key = key;
        Value = value;
      }

      public string Key {
        get;
      }

      public string Value {
        get;
      }
    }
  }
}
