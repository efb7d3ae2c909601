/*
 * Attaches a glyph string to enum fields and reads it back for a FontAwesomeIcon value by
 * reflection.
 */
using Shared.Wpf.Enums;

namespace Shared.Wpf.Attributes;

[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
public sealed class IconAttribute(string unicode) : Attribute
{
    public static string GetIconUnicode(FontAwesomeIcon icon)
    {
        var memberInfos = icon.GetType().GetMember(icon.ToString());

        if (memberInfos is { Length: > 0 })
        {
            var attrs = memberInfos[0].GetCustomAttributes(typeof(IconAttribute), false);

            if (attrs.Length > 0)
            {
                return ((IconAttribute)attrs[0]).Unicode;
            }
        }

        // Reached when the value has no named field, such as a cast number outside the enum, or
        // when that field has no IconAttribute.
        return string.Empty;
    }

    public string Unicode { get; } = unicode;
}
