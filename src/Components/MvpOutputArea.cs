/*
 * Holds a fixed block of text lines and shows them in a Width by Height area. Text replaces all
 * lines at once. AddLine fills the first free line, and once every line is taken it scrolls the
 * block up by one.
 */
using System;
using System.Linq;
using Misadex.ConsoleMvp.Helpers;

namespace Misadex.ConsoleMvp.Components
{
    public class MvpOutputArea : MvpComponent
    {
        public MvpOutputArea(Position position, int width = 40, int height = 5)
        {
            Background = ConsoleColor.DarkGray;
            Color = ConsoleColor.Black;
            Height = height;
            Position = position;
            Width = width;
            _texts = new string[height];
        }

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// One slot per row, sized from the height given to the constructor; an unset slot is null
        /// and is drawn as empty.
        /// </summary>
        protected string[] _texts;

        /// <summary>
        /// Empties the slots without drawing; the Text setter redraws afterwards.
        /// </summary>
        public void Clear()
        {
            for (var i = 0; i < Height; i++)
            {
                _texts[i] = "";
            }
        }

        public override void Draw()
        {
            base.Draw(() =>
            {
                for (var y = 0; y < Height; y++)
                {
                    var text = _texts[y] ?? "";
                    Console.SetCursorPosition(Position.X, Position.Y + y);
                    Console.WriteLine(text.PadRight(Width));
                }
            });
        }

        public string Text
        {
            // Each slot, null included, ends with a newline, so the result has one line break per
            // slot.
            get { return _texts.Aggregate("", (current, t) => current + t + Environment.NewLine); }
            set
            {
                // The split drops empty lines, so blank lines between text collapse; lines beyond
                // Height are dropped and long ones are cut to Width.
                var textLines = (value ?? "").Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
                Clear();
                for (var i = 0; i < textLines.Length; i++)
                {
                    if (i >= Height)
                    {
                        break;
                    }
                    var s = textLines[i];
                    _texts[i] = s.Length > Width ? s.Substring(0, Width) : s;
                }
                Draw();
            }
        }

        public bool AddLine(string text, params object[] param)
        {
            var fText = string.Format(text, param);
            var nText = fText.Length > Width ? fText.Substring(0, Width) : fText;
            for (var i = 0; i < Height; i++)
            {
                // A slot that is null or only whitespace counts as free. With Height 3 holding A,
                // B, C, adding D shifts the block to B, C, D and returns false.
                if (!String.IsNullOrWhiteSpace(_texts[i])) continue;
                _texts[i] = nText;
                Draw();
                return true;
            }
            for (var i = 0; i < Height - 1; i++)
            {
                _texts[i] = _texts[i + 1];
            }
            _texts[Height - 1] = nText;
            Draw();
            return false;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
