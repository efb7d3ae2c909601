// Stand-in for the InputSimulator package, which no registry here serves: only the members that
// the WPF library calls.
namespace WindowsInput.Native;

/// <summary>
/// Windows virtual-key codes.
/// </summary>
public enum VirtualKeyCode
{
    RETURN = 0x0D
}
