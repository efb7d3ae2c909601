/*
 * A calibre with its code and display name, offered by the combo column.
 */
namespace WpfExample;

public record Grade(string Code, string Name);
