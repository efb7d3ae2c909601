// Stand-in for the InputSimulator package, which no registry here serves: only the members that
// the WPF library calls.
namespace WindowsInput;

public class InputSimulator
{
    public KeyboardSimulator Keyboard { get; } = new();
}
