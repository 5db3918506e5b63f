/*
 * Chooses horizontal text placement; Left is the default zero value.
 */
namespace Misadex.ConsoleMvp.Helpers
{
    public enum Alignment
    {
        Left,
        Center,
        Right
    }

}
