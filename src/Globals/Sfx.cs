/*
 * Names a fixed set of sound effects as enum values.
 */
namespace Misadex.ConsoleMvp.Globals
{
    public enum Sfx
    {
        Beep04,
        Beep05,
        Beep07,
        Button03,
        Button10,
        Button11,
        Button15,
        Button16,
        MagicChime01
    }
}
