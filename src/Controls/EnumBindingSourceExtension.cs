/*
 * Supplies XAML with the array of values of an enum type, so a list can be filled from the enum.
 * EnumType can be set through either constructor or the property, and it is checked there.
 * ProvideValue then reads it and throws if it is still null.
 */
using System;
using System.Windows.Markup;

namespace ZalriLor.Controls
{

public class EnumBindingSourceExtension : MarkupExtension
{

    private Type _enumType;
    public Type EnumType
    {
        get => this._enumType;
        set
        {
            if (value == this._enumType)
                return;
            if (null != value)
            {
                // Unwraps a nullable type, so a nullable enum passes the check while a nullable
                // int is rejected.
                Type type = Nullable.GetUnderlyingType(value) ?? value;
                if (!type.IsEnum)
                    throw new ArgumentException("Type must be for an Enum.");
            }
            this._enumType = value;
        }
    }

    public EnumBindingSourceExtension()
    {
    }

    public EnumBindingSourceExtension(Type enumType)
    {
        this.EnumType = enumType;
    }

    public override object ProvideValue(IServiceProvider serviceProvider)
    {
        if (null == this._enumType)
            throw new InvalidOperationException("The EnumType must be specified.");

        Type type = System.Nullable.GetUnderlyingType(this._enumType) ?? this._enumType;
        Array enumValues = Enum.GetValues(type);

        if (type == this._enumType)
            return enumValues;

        // For a nullable enum with three members, the array gets four slots: the values fill 1 to
        // 3, and slot 0 keeps the enum's zero default.
        Array tempArray = Array.CreateInstance(type, enumValues.Length + 1);
        enumValues.CopyTo(tempArray, 1);
        return tempArray;
    }
}
}
