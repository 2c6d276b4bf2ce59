/*
 * Stand-in of the XAML side of the WF4 runtime (System.Activities.XamlIntegration): turns the text
 * of a XAML attribute or element into a constant argument, expression or assembly reference.
 */
using System.Activities.Expressions;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;
using Portable.Xaml;

namespace System.Activities
{
    [TypeConverter(typeof(XamlIntegration.LiteralConverter))]
    public sealed class AssemblyReference
    {
        public AssemblyName AssemblyName { get; set; }
    }
}

namespace System.Activities.XamlIntegration
{
    public sealed class LiteralConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var provider = (IDestinationTypeProvider)context.GetService(typeof(IDestinationTypeProvider));
            Type type = provider.GetDestinationType();
            // Only generic targets name their type here; an AssemblyReference's text comes as object.
            if (!type.IsGenericType)
                return new AssemblyReference { AssemblyName = new AssemblyName((string)value) };
            Type valueType = type.GetGenericArguments()[0];
            object constant = TypeDescriptor.GetConverter(valueType).ConvertFromInvariantString((string)value);
            object literal = Activator.CreateInstance(typeof(Literal<>).MakeGenericType(valueType), constant);
            return type.GetGenericTypeDefinition() == typeof(InArgument<>) ? Activator.CreateInstance(type, literal) : literal;
        }
    }
}
