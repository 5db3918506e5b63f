/*
 * A plain, non-focusable text line, dark grey on white, ten columns wide unless given another
 * width.
 */
using System;
using Misadex.ConsoleMvp.Helpers;

namespace Misadex.ConsoleMvp.Components
{
    public class MvpLabel : MvpTextComponent
    {
        public MvpLabel(Position position, int width = 10)
            : base(position, width)
        {
            Background = ConsoleColor.White;
            Color = ConsoleColor.DarkGray;
        }
    }
}
