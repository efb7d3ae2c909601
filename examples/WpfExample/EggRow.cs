namespace WpfExample;

/// <summary>
/// A grid row's item; each row wraps one in a TreeGridElement.
/// </summary>
public class EggRow
{
    public int Count { get; set; }
    public string Color { get; set; } = string.Empty;
    public Grade? Grade { get; set; }
    public string? GradeCode { get; set; }
}
