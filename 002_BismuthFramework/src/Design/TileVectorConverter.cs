/*
 * Turns a string into a TileVector for readers that go through TypeDescriptor. Any source type
 * other than string is passed to the base converter.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using Bismuth.Framework.TileMapFramework;

namespace Bismuth.Framework.Design
{
    /// <summary>
    /// Reads a TileVector from text as TileVector.ToString writes it, "{X,Y}".
    /// </summary>
    public class TileVectorConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text == null)
            {
                return base.ConvertFrom(context, culture, value);
            }

            // Braces and spaces are trimmed only from the ends, then the text is split on the
            // comma, so "{3,4}" gives "3" and "4". A missing or non-numeric part throws from the
            // indexing or from int.Parse.
            string[] parts = text.Trim('{', '}', ' ').Split(',');
            return new TileVector(int.Parse(parts[0], culture), int.Parse(parts[1], culture));
        }
    }
}
