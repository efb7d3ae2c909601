/*
 * Lists named icons, each tagged with the glyph string that IconAttribute.GetIconUnicode returns
 * for it. The members have no explicit numbers, so their values follow declaration order starting
 * at zero. Inserting a member in the middle therefore shifts every later value, which matters
 * wherever values are stored or compared as integers. GetIconUnicode finds the field through
 * ToString, which gives the member name, so renaming a member keeps its glyph.
 */
using Shared.Wpf.Attributes;

namespace Shared.Wpf.Enums;

/// <summary>
/// Every member carries exactly one Icon attribute; a member added without one would make
/// GetIconUnicode return an empty string.
/// </summary>
public enum FontAwesomeIcon
{
    /// <summary>
    /// ArrowDownFromBracket is value 0, which is also the default for an uninitialized
    /// FontAwesomeIcon field.
    /// </summary>
    [Icon("\uE667")]
    ArrowDownFromBracket,

    [Icon("\uF021")]
    ArrowsRotate,

    [Icon("\uE66A")]
    ArrowUpToBracket,

    [Icon("\uE2E1")]
    ArrowTurnDownLeft,

    [Icon("\uF04A")]
    Backward,

    [Icon("\uF049")]
    BackwardFast,

    [Icon("\uF048")]
    BackwardStep,

    [Icon("\uF467")]
    BoxCheck,

    [Icon("\uF0D7")]
    CaretDown,

    [Icon("\uF0D9")]
    CaretLeft,

    [Icon("\uF0DA")]
    CaretRight,

    [Icon("\uF0D8")]
    CaretUp,

    [Icon("\uE0E3")]
    ChartColumn,

    [Icon("\uF00C")]
    Check,

    [Icon("\uF323")]
    ChevronsLeft,

    [Icon("\uF053")]
    ChevronLeft,

    [Icon("\uF054")]
    ChevronRight,

    [Icon("\uF324")]
    ChevronsRight,

    [Icon("\uF058")]
    CircleCheck,

    [Icon("\uF06A")]
    CircleExclamation,

    [Icon("\uF059")]
    CircleQuestion,

    [Icon("\uF28B")]
    CirclePause,

    [Icon("\uF144")]
    CirclePlay,

    [Icon("\uF28D")]
    CircleStop,

    [Icon("\uF057")]
    CircleXmark,

    [Icon("\uF46C")]
    ClipBoardCheck,

    [Icon("\uE5F8")]
    ConveyorBeltArm,

    [Icon("\uF55A")]
    DeleteLeft,

    [Icon("\uE5E3")]
    DisplayChartUp,

    [Icon("\uF354")]
    Down,

    [Icon("\uF06E")]
    Eye,

    [Icon("\u0021")]
    Exclamation,

    [Icon("\uF15B")]
    File,

    [Icon("\uE493")]
    FileCircleInfo,

    [Icon("\uF04E")]
    Forward,

    [Icon("\uF050")]
    ForwardFast,

    [Icon("\uF051")]
    ForwardStep,

    [Icon("\uF866")]
    FontCase,

    [Icon("\uF013")]
    Gear,

    [Icon("\uF085")]
    Gears,

    [Icon("\uE5EB")]
    GearComplexCode,

    [Icon("\uE5E9")]
    GearComplex,

    [Icon("\uE5E8")]
    GearCode,

    [Icon("\uF129")]
    Info,

    [Icon("\uF03A")]
    List,

    [Icon("\uF0CA")]
    ListUl,

    [Icon("\uF023")]
    Lock,

    [Icon("\uF30D")]
    LockKeyhole,

    [Icon("\uF002")]
    MagnifyingGlass,

    [Icon("\uF2DB")]
    Microchip,

    [Icon("\uE49A")]
    MemoCircleInfo,

    [Icon("\uF04C")]
    Pause,

    [Icon("\uF483")]
    PalletBoxes,

    [Icon("\uF044")]
    PenToSquare,

    [Icon("\uF04B")]
    Play,

    [Icon("\uE22F")]
    PlayPause,

    [Icon("\u002B")]
    Plus,

    [Icon("\uF02F")]
    Print,

    [Icon("\uF30F")]
    SquareInfo,

    [Icon("\uF04D")]
    Stop,

    [Icon("\uE2B4")]
    TrashXmark,

    [Icon("\uF071")]
    TriangleExclamation,

    [Icon("\uF09C")]
    Unlock,

    [Icon("\uF13E")]
    UnlockKeyhole,

    [Icon("\uF357")]
    Up,

    [Icon("\uE04B")]
    UserRobot,

    [Icon("\uF00D")]
    Xmark,

    /// <summary>
    /// XmarkLarge is last, so a member appended after it leaves every existing value unchanged.
    /// </summary>
    [Icon("\uE59B")]
    XmarkLarge
}
