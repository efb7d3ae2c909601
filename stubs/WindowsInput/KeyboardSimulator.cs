// Stand-in for the InputSimulator package, which no registry here serves: only the members that
// the WPF library calls.
using System.Runtime.InteropServices;
using WindowsInput.Native;

namespace WindowsInput;

/// <summary>
/// Sends key strokes to the window that has focus, through user32 (Windows only).
/// </summary>
public class KeyboardSimulator
{
    private const uint KeyEventKeyUp = 0x0002;

    [DllImport("user32.dll")]
    private static extern void keybd_event(byte virtualKey, byte scanCode, uint flags, nuint extraInfo);

    public void KeyPress(VirtualKeyCode keyCode)
    {
        keybd_event((byte)keyCode, 0, 0, 0);
        keybd_event((byte)keyCode, 0, KeyEventKeyUp, 0);
    }
}
