/*
 * Shared defaults for new views and boxes: a white window colour and the console's window size.
 */
using System;

namespace Misadex.ConsoleMvp.Globals
{
    public class GlobalSettings
    {
        private static GlobalSettings _current;

        public ConsoleColor WindowColor { get; set; }

        public int WindowHeight { get; set; }

        public int WindowWidth { get; set; }

        public static GlobalSettings Current
        {
            get
            {
                // Created on first read, so the size is the console's size at that moment; a value
                // set earlier takes its place.
                if (_current == null)
                {
                    _current = new GlobalSettings
                    {
                        WindowColor = ConsoleColor.White,
                        WindowHeight = Console.WindowHeight,
                        WindowWidth = Console.WindowWidth
                    };
                }
                return _current;
            }
            set { _current = value; }
        }
    }
}
