/*
 * Lets enum members carry a display name through EnumDisplayNameAttribute. A type converter shows
 * that name instead of the member name and parses it back. Members without the attribute use their
 * own names.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace FenneVan.Controls
{
  /// <summary>
  /// 列挙値の表示名
  /// </summary>
  [AttributeUsage(AttributeTargets.Field)]
  public class EnumDisplayNameAttribute : Attribute
  {
    public string Name { get; private set; }

    public EnumDisplayNameAttribute(string name)
    {
      Name = name;
    }
  }

  /// <summary>
  /// EnumDisplayName の表示名で列挙値を表示・入力するコンバータ
  /// </summary>
  public class EnumDisplayNameConverter : EnumConverter
  {
    public EnumDisplayNameConverter(Type type) : base(type)
    {
    }

    private static string DisplayName(FieldInfo field)
    {
      var attr = (EnumDisplayNameAttribute)Attribute.GetCustomAttribute(field, typeof(EnumDisplayNameAttribute));
      return attr != null ? attr.Name : field.Name;
    }

    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
      if (destinationType == typeof(string) && value != null && EnumType.IsInstanceOfType(value))
      {
        // A value that matches no named member gets a null name. That is looked up as an empty
        // field name, finds no field, and falls through to the base conversion.
        FieldInfo field = EnumType.GetField(Enum.GetName(EnumType, value) ?? "");
        if (field != null) { return DisplayName(field); }
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }

    public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
    {
      if (value is string text)
      {
        // The match is exact and case-sensitive. Text that matches no display name is handed to
        // the base EnumConverter.
        foreach (FieldInfo field in EnumType.GetFields(BindingFlags.Public | BindingFlags.Static))
        {
          if (DisplayName(field) == text) { return field.GetValue(null); }
        }
      }
      return base.ConvertFrom(context, culture, value);
    }
  }
}
