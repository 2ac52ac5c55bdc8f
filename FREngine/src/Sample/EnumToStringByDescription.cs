/*
 * Supplies a TypeConverter that turns an enum value into text, using the member's
 * DescriptionAttribute text when the member has one and the member name when it has none.
 * ConvertTo checks that the target type is string and that the value's type derives directly from
 * System.Enum. It then reflects on the field named by the value and reads that field's attributes.
 */
using System;
using System.ComponentModel;
using System.Globalization;

namespace Sample
{
    //Set TypeConverter attribute on Enums that containt DescriptionAttribute. And use EnumToStringByDescription converter.
    public class EnumToStringByDescription : TypeConverter
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Compares against System.Enum itself, so a declared enum type passed as sourceType
            // yields false here.
            return sourceType.Equals(typeof(System.Enum));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType.Equals(typeof(String));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (!destinationType.Equals(typeof(String)))
            {
                throw new ArgumentException("Can convert only to string.", "destinationType");
            }

            // A declared enum type has System.Enum as its direct base type, so every enum value
            // passes this check and any other value type or class is rejected.
            if (!(value.GetType().BaseType.Equals(typeof(System.Enum))))
            {
                throw new ArgumentException("Can convert only from Enums.", "value");
            }

            // For a defined single member, ToString gives the member name, and the next line looks
            // up the field by that name.
            string fieldname = value.ToString();
            // Passing false means only attributes declared directly on this field are read.
            object[] attribs = value.GetType().GetField(fieldname).GetCustomAttributes(typeof(DescriptionAttribute), false);
            if (attribs.Length > 0)
            {
                // Only the first DescriptionAttribute is used; for example a member Red marked
                // [Description("Bright red")] converts to "Bright red".
                return ((DescriptionAttribute)attribs[0]).Description;
            }
            else
            {
                // With no DescriptionAttribute, the member name itself is returned, so Red
                // converts to "Red".
                return fieldname;
            }
        }
    }
}
