/*
 * Serves one plugin device type to the selection tool as a data source: its id, its graphic and
 * thumbnail, its localized texts and a fixed set of properties. Graphic and thumbnail values that
 * are strings are treated as file paths inside the plugin's folder and are only returned if the
 * file exists. Any other value is handed through as it is. The properties refer to the text keys
 * produced by GetProductTexts, so the two methods must keep the same key scheme.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Cyravex.Base.Prism.SelectionTool.Plugin.Bootstrapping;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.IO;
using Cyravex.Logging;
using Cyravex.Plugin;
using Cyravex.Shared.Units;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    internal class PluginDeviceTypeDataSource : DataSource
    {
        private readonly PluginDeviceType _pluginDeviceType;

        public PluginDeviceTypeDataSource(PluginDeviceType pluginDeviceType)
        {
            _pluginDeviceType = pluginDeviceType;
        }

        /// <summary>
        /// This source knows exactly one device type, so it yields a single id.
        /// </summary>
        public override IEnumerable<string> GetDeviceTypeIds()
        {
            yield return _pluginDeviceType.GetId();
        }

        /// <summary>
        /// Yields nothing for any id other than this device type's and when the plugin's root
        /// folder cannot be determined; otherwise at most one tuple of (id, image type name, value)
        /// for the requested image type.
        /// </summary>
        public override IEnumerable<Tuple<string, string, object>> GetGraphics(string id, ImageTypes imageType)
        {
            var deviceTypeId = _pluginDeviceType.GetId();
            if (deviceTypeId != id)
            {
                yield break;
            }

            var appRootPath = PluginPaths.RootPath;
            var rootPath = PluginPaths.GetPluginRootPath(_pluginDeviceType.GetType());
            if (rootPath == null)
            {
                yield break;
            }

            // The plugin folder is expressed relative to the application root, and the image path
            // is built from that, so the returned file name is a relative path.
            var pluginRelativePath = PathHelper.GetRelativePath(appRootPath, rootPath);

            if (imageType == ImageTypes.Graphic)
            {
                // A string graphic is a file name inside the plugin folder; null or empty strings
                // produce nothing.
                if (_pluginDeviceType.Graphic is string)
                {
                    var graphic = _pluginDeviceType.Graphic as string;
                    if (!string.IsNullOrEmpty(graphic))
                    {
                        // Backslashes are trimmed from both ends because Path.Combine would drop
                        // the plugin path if the second part were rooted; for example
                        // "\\img\\dev.png" becomes "img\\dev.png".
                        var graphicFile = graphic.Trim('\\');
                        var fileName = Path.Combine(pluginRelativePath, graphicFile);
                        if (File.Exists(fileName))
                        {
                            yield return Tuple.Create(id, ImageTypes.Graphic.ToString(), (object)fileName);
                        }
                        else
                        {
                            // A missing file is only logged as a warning, and no tuple is yielded.
                            GLog.Warning("Graphic '" + graphicFile + "' does not exist", this);
                        }
                    }
                }
                else
                {
                    // Any non-string value, null included, is passed through unchanged as the
                    // image object.
                    yield return Tuple.Create(id, ImageTypes.Graphic.ToString(), _pluginDeviceType.Graphic);
                }
            }

            // Same resolution as for the graphic, applied to the thumbnail value.
            if (imageType == ImageTypes.Thumbnail)
            {
                if (_pluginDeviceType.Thumbnail is string)
                {
                    var graphic = _pluginDeviceType.Thumbnail as string;
                    if (!string.IsNullOrEmpty(graphic))
                    {
                        var graphicFile = graphic.Trim('\\');
                        var fileName = Path.Combine(pluginRelativePath, graphicFile);
                        if (File.Exists(fileName))
                        {
                            yield return Tuple.Create(id, ImageTypes.Thumbnail.ToString(), (object)fileName);
                        }
                        else
                        {
                            GLog.Warning("Graphic '" + graphicFile + "' does not exist", this);
                        }
                    }
                }
                else
                {
                    yield return Tuple.Create(id, ImageTypes.Thumbnail.ToString(), _pluginDeviceType.Thumbnail);
                }
            }
        }

        /// <summary>
        /// Produces two entries: the id mapped to the long text and "&lt;id&gt;_TextShort" mapped
        /// to the short text. Any exception is logged rather than thrown, and the entries added
        /// before it are still returned, which leaves zero or one entry.
        /// </summary>
        public override IEnumerable<KeyValuePair<string, string>> GetProductTexts(CultureInfo culture)
        {
            var list = new List<KeyValuePair<string, string>>();
            try
            {
                list.Add(new KeyValuePair<string, string>(_pluginDeviceType.GetId(), _pluginDeviceType.GetText(culture)));
                list.Add(new KeyValuePair<string, string>(_pluginDeviceType.GetId() + "_TextShort", _pluginDeviceType.GetShortText(culture)));
            }
            catch (Exception ex)
            {
                GLog.Error(this, ex);
            }

            return list;
        }

        /// <summary>
        /// The Text, TextShort and Topic values are text keys rather than texts: with id "X", Text
        /// and Topic are "X" and TextShort is "X_TextShort", matching the keys from
        /// GetProductTexts. The two boolean flags are always true.
        /// </summary>
        public override IEnumerable<Tuple<string, string, Cyravex.Shared.Units.ValueWithUnit>> GetProperties()
        {
            yield return Tuple.Create(this._pluginDeviceType.GetId(), "TextShort", (this._pluginDeviceType.GetId() + "_TextShort").As(Unit.String));
            yield return Tuple.Create(this._pluginDeviceType.GetId(), "Text", this._pluginDeviceType.GetId().As(Unit.String));
            yield return Tuple.Create(this._pluginDeviceType.GetId(), "Topic", this._pluginDeviceType.GetId().As(Unit.String));
            yield return Tuple.Create(this._pluginDeviceType.GetId(), "IgnoreCheckForWrongArticle", ValueWithUnit.Create(true));
            yield return Tuple.Create(this._pluginDeviceType.GetId(), "UseUnpluggedArticlesForNetworking", ValueWithUnit.Create(true));
        }
    }
}
