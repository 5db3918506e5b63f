/*
 * Shows one line of text as a heading whose decoration depends on Level. Levels 1 and 2 are framed
 * with MvpBox's double or single characters, leaving two columns of margin on each side. Levels 3
 * and 4 get a double or single rule on the row below.
 */
using System;
using Misadex.ConsoleMvp.Helpers;

namespace Misadex.ConsoleMvp.Components
{
    public class MvpHeading : MvpTextComponent
    {
        private int _level;

        public int Level
        {
            get { return _level; }
            set
            {
                // Accepts 1 to 4 only; the constructor sets Level through this check, so a heading
                // can't be built with another level.
                if (value <= 0 || value >= 5)
                {
                    throw new ArgumentOutOfRangeException("value");
                }
                _level = value;
            }
        }

        public MvpHeading(Position position, int level = 1, int width = 40)
                    : base(position, width)
        {
            Level = level;
            Background = ConsoleColor.White;
            Color = ConsoleColor.Blue;
            Alignment = Alignment.Center;
        }

        public override void Draw()
        {
            base.Draw(() =>
            {
                // Owner is non-null here, because the base Draw returns before running this action
                // when there is no owner.
                Console.WriteLine(getAlignedText());

                if (Level <= 2)
                {
                    // The frame needs one row above and one below, plus two columns left and right
                    // of the text; a heading at X 2, Y 1 with Width 40 needs an owner at least 44
                    // wide and 3 high, or this throws.
                    if (Position.Y < 1 || Position.X < 2 || Position.Y + 2 > Owner.Height ||
                        Position.X + Width + 2 > Owner.Width)
                    {
                        throw new Exception("Heading Element out of owner window");
                    }
                    var c = MvpBox.GetBorderElements(Level == 1 ? MvpBox.BorderType.Double : MvpBox.BorderType.Single);

                    Console.SetCursorPosition(Position.X - 2, Position.Y - 1);
                    // The edge is Width + 2 characters between two corners, so from X - 2 it ends
                    // at X + Width + 1, matching the side bars written below.
                    Console.Write(c.TopLeft + "".PadRight(Width + 2, c.Horizontal) + c.TopRight);

                    Console.SetCursorPosition(Position.X - 2, Position.Y + 1);
                    Console.Write(c.BottomLeft + "".PadRight(Width + 2, c.Horizontal) + c.BottomRight);

                    Console.SetCursorPosition(Position.X - 2, Position.Y);
                    Console.Write(@"{0} ", c.Vertical);

                    Console.SetCursorPosition(Position.X + Width, Position.Y);
                    Console.Write(@" {0}", c.Vertical);
                }
                else
                {
                    Console.SetCursorPosition(Position.X, Position.Y + 1);
                    if (Level == 3)
                    {
                        Console.Write("".PadRight(Width, '═'));
                    }
                    if (Level == 4)
                    {
                        Console.Write("".PadRight(Width, '─'));
                    }
                }
            });
        }
    }
}
