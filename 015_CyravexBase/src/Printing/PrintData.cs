/*
 * Bundles the content to print with its name and a template file path. The constructor validates
 * all three before any property is set.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Cyravex.Base.Printing
{
    public class PrintData
    {
        public object Content { get; set; }

        public string ContentName { get; set; }

        public string TemplatePath { get; }

        public IEnumerable<string> TextFieldBookmarks { get; }

        public PrintData(object content, string contentName, string templatePath)
        {
            // An empty path also raises ArgumentNullException rather than ArgumentException.
            if (string.IsNullOrEmpty(templatePath))
            {
                throw new ArgumentNullException(nameof(templatePath));
            }
            // The template only has to exist when the object is built; it is not opened here.
            if (!File.Exists(templatePath))
            {
                throw new FileNotFoundException("Template file not found: " + templatePath, templatePath);
            }
            if (string.IsNullOrEmpty(contentName))
            {
                throw new ArgumentNullException(nameof(contentName));
            }

            // Content is checked last, so a bad template path or name is reported before a null
            // content.
            Content = content ?? throw new ArgumentNullException(nameof(content));
            ContentName = contentName;
            TemplatePath = templatePath;
            // Bookmarks always start empty and cannot be replaced, because the property has no
            // setter.
            TextFieldBookmarks = [];
        }
    }
}
