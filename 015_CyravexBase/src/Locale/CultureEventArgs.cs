/*
 * Event data carrying a culture, which is set once at construction and is read-only.
 */
using System;
using System.Globalization;

namespace Cyravex.Base.Locale
{
    public class CultureEventArgs : EventArgs
    {
        public CultureInfo Culture { get; }

        public CultureEventArgs(CultureInfo culture)
        {
            Culture = culture;
        }
    }
}
