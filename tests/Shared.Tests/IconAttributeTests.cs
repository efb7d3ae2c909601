/*
 * Checks that IconAttribute gives the glyph of a named FontAwesomeIcon member and an empty string
 * for an undefined value.
 */
using Shared.Wpf.Attributes;
using Shared.Wpf.Enums;

namespace Shared.Tests;

public class IconAttributeTests
{
    [Fact]
    public void GetIconUnicode_GivesTheGlyphOfANamedMember_AndEmptyForAnyOtherValue()
    {
        Assert.Equal("\uF00C", IconAttribute.GetIconUnicode(FontAwesomeIcon.Check));
        Assert.Equal(string.Empty, IconAttribute.GetIconUnicode((FontAwesomeIcon)999));
    }
}
