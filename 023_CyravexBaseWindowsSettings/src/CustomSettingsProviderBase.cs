using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Xml.Linq;

namespace Cyravex.Base.Windows.Settings {
  /// <summary>
  /// Keeps a cache of loaded values keyed by property name and writes them into
  /// configuration/userSettings/settings elements of an XML document.
  /// </summary>
  public abstract class CustomSettingsProviderBase : SettingsProvider, IApplicationSettingsProvider {
    private const string NameTag = "name";
    private const string SerializeAsTag = "serializeAs";
    private const string ConfigurationTag = "configuration";
    private const string UserSettingsTag = "userSettings";
    private const string SettingsTag = "settings";
    private const string SettingTag = "setting";
    private const string ValueTag = "value";

    private readonly Dictionary<string, SettingsPropertyValue> _settingsDictionary = new Dictionary<string, SettingsPropertyValue>();


    protected abstract XDocument GetSettingsContainer();
    protected abstract void Save(XDocument document);


    /// <summary>
    /// Xml-serialized values are stored as a child element, every other kind as text content.
    /// </summary>
    private static void ChangeElement(XContainer settings, SettingsPropertyValue settingsPropertyValue) {
      XElement element = GetValueElement(settings, settingsPropertyValue);

      // Save the value
      if (settingsPropertyValue.Property.SerializeAs == SettingsSerializeAs.Xml) {
        element.RemoveAll();
        // SerializedValue is passed to string.Join as a single object, so it must hold exactly one
        // root element or Parse throws.
        if (settingsPropertyValue.SerializedValue != null) {
          element.Add(XElement.Parse(string.Join(Environment.NewLine, settingsPropertyValue.SerializedValue)));
        }
      } else {
        // A non-string serialized value is written as an empty string.
        element.Value = settingsPropertyValue.SerializedValue as string ?? String.Empty;
      }
    }

    /// <summary>
    /// Writes a document with only the three nested container elements, which LoadSettingsElement
    /// requires.
    /// </summary>
    protected void CreateEmptyConfig() {
      var doc = new XDocument();
      var declaration = new XDeclaration("1.0", "utf-8", "true");
      var config = new XElement(ConfigurationTag);
      var userSettings = new XElement(UserSettingsTag);
      var settings = new XElement(SettingsTag);
      userSettings.Add(settings);
      config.Add(userSettings);
      doc.Add(config);
      doc.Declaration = declaration;

      Save(doc);
    }

    #region IApplicationSettingsProvider Members

    public SettingsPropertyValue GetPreviousVersion(SettingsContext context, SettingsProperty property) {
      // Upgrade does not use previous versions; callers asking for one get an exception.
      throw new NotSupportedException();
    }

    #endregion

    /// <summary>
    /// Returns every cached value, which may include context-only keys added by SetPropertyValues.
    /// </summary>
    public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection collection) {
      LoadSettings(collection);

      var propertyValues = new SettingsPropertyValueCollection();
      foreach (SettingsPropertyValue value in _settingsDictionary.Values) {
        propertyValues.Add(value);
      }
      return propertyValues;
    }

    private static XElement GetValueElement(XContainer settings, SettingsPropertyValue settingsPropertyValue) {

      // Matches on the name attribute of any child element, not only "setting" elements.
      var element = settings.Elements().FirstOrDefault(e => e.Attribute(NameTag)?.Value == settingsPropertyValue.Name);
      if (element == null) {
        element = new XElement(SettingTag);
        element.Add(new XAttribute(NameTag, settingsPropertyValue.Name));
        // The serializeAs attribute is set only when the element is first created and never
        // updated afterwards.
        element.Add(new XAttribute(SerializeAsTag, settingsPropertyValue.Property.SerializeAs));
        settings.Add(element);
      }

      var valueElement = element.Element(ValueTag);
      if (valueElement == null) {
        valueElement = new XElement(ValueTag);
        element.Add(valueElement);
      }

      return valueElement;
    }
    

    public override void Initialize(string name, System.Collections.Specialized.NameValueCollection config) {
      // The passed name is replaced by the runtime type name, so each subclass registers under its
      // own name.
      base.Initialize(this.GetType().Name, config);
    }

    private void LoadSettings(SettingsPropertyCollection collection) {
      var propertyNames = collection.Cast<SettingsProperty>().Select(p => p.Name);

      // True when the cache holds a key absent from the requested collection; the cache is then
      // returned unchanged without reading the file.
      bool otherPropertiesAreLoaded = _settingsDictionary.Keys.Intersect(propertyNames).Count() != _settingsDictionary.Count;

      if (otherPropertiesAreLoaded) {
        return;
      }

      // Reached only when every cached key is in the request (including an empty cache), so the
      // file is reread.
      _settingsDictionary.Clear();

      // Load the config

      XDocument settingsDocument = GetSettingsContainer();

      XElement settings = LoadSettingsElement(settingsDocument);

      var settingElements = settings.Elements(SettingTag).ToList();


      // Load or set all properties

      foreach (SettingsProperty property in collection) {
        // SettingsPropertyCollection may yield null entries; they are skipped.
        if (property == null) continue;

        var settingsPropertyValue = new SettingsPropertyValue(property);

        XElement element = settingElements.FirstOrDefault(e => e.Attribute(NameTag)?.Value == property.Name);

        // If the property exists load the value
        if (element != null) {
          if (property.SerializeAs == SettingsSerializeAs.Xml) {

            XElement valueElement = element.Element(ValueTag);
            XElement jsonElement = valueElement?.Elements().FirstOrDefault();

            if (jsonElement == null) {
              // An Xml setting without a child value element is left out of the cache entirely,
              // unlike unmatched names which are added with no value.
              continue;
            }

            settingsPropertyValue.SerializedValue = jsonElement.ToString();

          } else {
            settingsPropertyValue.SerializedValue = element.Value;
          }
        }

        // Add throws on a duplicate name, which a collection keyed by name is assumed not to
        // contain.
        _settingsDictionary.Add(property.Name, settingsPropertyValue);
      }
    }

    /// <summary>
    /// Throws FormatException when any of the three container levels is missing; the caller does
    /// not recreate the file in that case.
    /// </summary>
    private static XElement LoadSettingsElement(XContainer document) {
      // Load the element with all settings
      XElement configElement = document.Element(ConfigurationTag);
      if (configElement == null) {
        throw new FormatException();
      }
      XElement userSettingsElement = configElement.Element(UserSettingsTag);
      if (userSettingsElement == null) {
        throw new FormatException();
      }
      XElement settings = userSettingsElement.Element(SettingsTag);
      if (settings == null) {
        throw new FormatException();
      }
      return settings;
    }

    public void Reset(SettingsContext context) {
      // Discards every stored setting on disk, but the in-memory cache is kept.
      CreateEmptyConfig();
    }

    /// <summary>
    /// Reloads the file and patches only dirty entries, so settings absent from the cache survive
    /// on disk.
    /// </summary>
    private void SaveSettings() {
      XDocument document = GetSettingsContainer();

      // Load the settings element
      XElement settings = LoadSettingsElement(document);

      // Change all settings that are dirty
      foreach (var changedSetting in _settingsDictionary.Values.Where(settingsPropertyValue => settingsPropertyValue.IsDirty)
      ) {
        ChangeElement(settings, changedSetting);
      }

      // Save the document
      Save(document);
    }

    public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection collection) {
      var normalKeys = new HashSet<string>();

      // Iterate through the settings to be stored
      // Only dirty settings are included in propvals, and only ones relevant to this provider
      foreach (SettingsPropertyValue propVal in collection) {
        if (propVal == null)
          continue;

        var key = propVal.Name;
        normalKeys.Add(key);
        if (!_settingsDictionary.ContainsKey(key)) {
          _settingsDictionary.Add(key, propVal);
        } else {

          // Reference comparison: boxed values that are equal but distinct objects still count as
          // changed.
          if (_settingsDictionary[key].PropertyValue != propVal.PropertyValue) {
            // the setting already exist, so since it may have been loaded in the past more then once,
            // I prefere to redefine the content of the old one, rather then destroy it
            // and create a new one, in case any other class still has reference to it
            _settingsDictionary[key].PropertyValue = propVal.PropertyValue;
          }

        }
      }

      // Iterate through the settings context given to us by .NET
      // The context will contain additional control-based settings
      foreach (var key in context.Keys.OfType<string>().Where(s => !normalKeys.Contains(s))) {
        // These keys are set by the settings infrastructure and are not user values.
        if (IsDefaultKey(key)) continue;

        object propValObject = context[key];

        // A null context value removes the key from the cache only; its element stays in the file.
        if (propValObject == null) {
          // if the existing setting already exist, then remove it
          if (_settingsDictionary.ContainsKey(key)) {
            _settingsDictionary.Remove(key);
          }

        } else {

          // Context values are always stored as plain strings.
          var propVal = new SettingsPropertyValue(new SettingsProperty(key) { SerializeAs = SettingsSerializeAs.String, PropertyType = typeof(string) }) {
            PropertyValue = propValObject
          };

          // the setting doesn't exist

          if (!_settingsDictionary.ContainsKey(key)) {
            _settingsDictionary.Add(key, propVal);
          } else {
            // the setting already exist, so since it may have been loaded in the past more then once,
            // I prefere to redefine the content of the old one, rather then destroy it
            // and create a new one, in case any other class still has reference to it
            if (_settingsDictionary[key].PropertyValue != propVal.PropertyValue) {
              _settingsDictionary[key].PropertyValue = propVal.PropertyValue;
            }
          }
        }
      }

      SaveSettings();
    }

    /// <summary>
    /// Exact, case-sensitive match on the three infrastructure keys.
    /// </summary>
    private static bool IsDefaultKey(string key) {
      return key == "GroupName" || key == "SettingsClassType" || key == "SettingsKey";
    }

    /// <summary>
    /// Clearing first bypasses the guard in LoadSettings so the file is always reread.
    /// </summary>
    public void Upgrade(SettingsContext context, SettingsPropertyCollection properties) {
      _settingsDictionary.Clear();

      GetPropertyValues(context, properties);
    }
  }
}
