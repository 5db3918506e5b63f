/*
 * Keeps a list of items and shows its most recent entries, one per row, in a Width by Height area.
 * Every change to the list redraws at once, and the query methods read the same list without
 * drawing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Misadex.ConsoleMvp.Helpers;

namespace Misadex.ConsoleMvp.Components
{
    public class MvpList<T> : MvpComponent
    {
        public int Width { get; set; }

        public int Height { get; set; }

        public MvpList(Position position, int width = 40, int height = 5)
        {
            Background = ConsoleColor.DarkGray;
            Color = ConsoleColor.Black;
            Height = height;
            Position = position;
            Width = width;
            _content = new List<T>();
        }

        /// <summary>
        /// Items stay in insertion order with duplicates allowed; Remove drops only the first equal
        /// item.
        /// </summary>
        private readonly List<T> _content;

        public void Clear()
        {
            _content.Clear();
            Draw();
        }

        public void Add(T element)
        {
            _content.Add(element);
            Draw();
        }

        public void Remove(T element)
        {
            _content.Remove(element);
            Draw();
        }

        public void AddRange(IEnumerable<T> elements)
        {
            _content.AddRange(elements);
            Draw();
        }

        /// <summary>
        /// LINQ defers this, so the result reads the live list and reflects later changes when
        /// enumerated.
        /// </summary>
        public IEnumerable<T> Where(Func<T, bool> predicate)
        {
            return _content.Where(predicate);
        }

        public int Count(Func<T, bool> predicate)
        {
            return _content.Count(predicate);
        }

        public int Count()
        {
            return _content.Count();
        }

        public override void Draw()
        {
            base.Draw(() =>
            {
                // Only the last Height items fit: with 8 items and Height 5 the offset is 3 and
                // the rows show items 3 to 7, while fewer items than rows give offset 0.
                var offset = _content.Count - Height;
                if (offset < 0)
                {
                    offset = 0;
                }
                var y = 0;
                foreach (var c in _content.Skip(offset).Take(Height))
                {
                    Console.SetCursorPosition(Position.X, Position.Y + y);
                    try
                    {
                        // An item whose ToString throws, a null item included, is caught below and
                        // shown as a blank row.
                        var line = c.ToString();
                        if (line.Length > Width)
                        {
                            line = line.Substring(0, Width);
                        }
                        Console.WriteLine(line.PadRight(Width));
                    }
                    catch
                    {
                        Console.WriteLine("".PadRight(Width));
                    }
                    y++;
                }
                // Rows past the last item are blanked so that removed items don't stay on screen.
                for (var i = y; i < Height; i++)
                {
                    Console.SetCursorPosition(Position.X, Position.Y + i);
                    Console.WriteLine("".PadRight(Width));
                }
            });
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            foreach (var item in _content)
            {
                // Each item ends with a newline, so the text ends with one too and an empty list
                // gives an empty string.
                sb.AppendFormat("{0}{1}", item, Environment.NewLine);
            }
            return sb.ToString();
        }
    }
}
