/*
 * Draws a rectangular frame of Width by Height cells at Position, using one of four character sets
 * picked by Border. Each set is a BorderElements value held in a static field, and
 * GetBorderElements maps the enum to it; MvpHeading also calls it for its own frames. Draw hands
 * BoxDraw to the base class, which places the cursor at Position and sets the colours before the
 * frame is written row by row. The constructors take the window colour from the global settings as
 * background, with black for the frame.
 */
using System;

namespace Misadex.ConsoleMvp.Components
{
    public class MvpBox : MvpComponent
    {
        public enum BorderType
        {
            Single,
            Double,
            Star,
            Dot
        }

        private static BorderElements _singleBorder = new BorderElements('┌', '┐', '└', '┘', '│', '─', '┼');
        private static BorderElements _doubleBorder = new BorderElements(topLeft: '╔', topRight: '╗', bottomLeft: '╚', bottomRight: '╝', vertical: '║', horizontal: '═', cross: '╬');
        /// <summary>
        /// One character fills all seven slots, so corners, edges and cross look alike.
        /// </summary>
        private static BorderElements _starBorder = new BorderElements('*');
        private static BorderElements _dotBorder = new BorderElements('·');

        /// <summary>
        /// Holds the seven characters of one frame style; the private setters keep a value fixed
        /// once it is built.
        /// </summary>
        public struct BorderElements
        {
            public BorderElements(char topLeft, char topRight, char bottomLeft, char bottomRight, char vertical, char horizontal, char cross)
                : this()
            {
                Horizontal = horizontal;
                Vertical = vertical;
                BottomRight = bottomRight;
                BottomLeft = bottomLeft;
                TopRight = topRight;
                TopLeft = topLeft;
                Cross = cross;
            }

            public BorderElements(char simple)
                : this()
            {
                Horizontal = simple;
                Vertical = simple;
                BottomRight = simple;
                BottomLeft = simple;
                TopRight = simple;
                TopLeft = simple;
                Cross = simple;
            }

            public char TopLeft { get; private set; }

            public char TopRight { get; private set; }

            public char BottomLeft { get; private set; }

            public char BottomRight { get; private set; }

            public char Vertical { get; private set; }

            public char Horizontal { get; private set; }

            public char Cross { get; private set; }
        }

        public BorderType Border { get; set; }

        public MvpBox(BorderType border, Helpers.Position position, int width, int height)
        {
            Border = border;
            Position = position;
            Width = width;
            Height = height;
            initColor();
        }

        public MvpBox(BorderType border, int x, int y, int width, int height)
        {
            Border = border;
            Position = new Helpers.Position(x, y);
            Width = width;
            Height = height;
            initColor();
        }

        /// <summary>
        /// Reads GlobalSettings.Current, which creates the shared settings on first use.
        /// </summary>
        private void initColor()
        {
            Background = Globals.GlobalSettings.Current.WindowColor;
            Color = ConsoleColor.Black;
        }

        public int Width { get; set; }

        public int Height { get; set; }

        /// <summary>
        /// Runs inside MvpComponent.Draw, so the cursor already sits at Position with the colours
        /// set, and the top edge is written there without a move.
        /// </summary>
        protected void BoxDraw()
        {
            var be = GetBorderElements(Border);
            // The run is Width - 2 so that the two corners bring each edge to Width columns; for
            // Width 5 that is ┌───┐. A Width below 2 makes PadRight throw
            // ArgumentOutOfRangeException.
            var h = "".PadRight(Width - 2, be.Horizontal);
            Console.Write("{0}{1}{2}", be.TopLeft, h, be.TopRight);
            // Side bars fill rows 1 to Height - 2 and the bottom edge goes on row Height - 1, so the
            // frame spans Height rows, as it spans Width columns.
            for (var i = 1; i < Height - 1; i++)
            {
                Console.SetCursorPosition(Position.X, Position.Y + i);
                Console.Write(be.Vertical);
                Console.SetCursorPosition(Position.X + Width - 1, Position.Y + i);
                Console.Write(be.Vertical);
            }
            Console.SetCursorPosition(Position.X, Position.Y + Height - 1);
            Console.Write("{0}{1}{2}", be.BottomLeft, h, be.BottomRight);
        }

        /// <summary>
        /// Returns the shared static value for the style; a value outside the four enum members
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public static BorderElements GetBorderElements(BorderType border)
        {
            switch (border)
            {
                case BorderType.Single:
                    return _singleBorder;
                case BorderType.Double:
                    return _doubleBorder;
                case BorderType.Star:
                    return _starBorder;
                case BorderType.Dot:
                    return _dotBorder;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override void Draw()
        {
            // The base Draw does nothing until the box belongs to an active view.
            base.Draw(BoxDraw);
        }

        public override string ToString()
        {
            return "box";
        }
    }
}
