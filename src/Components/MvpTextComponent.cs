/*
 * Base for single-line text elements. Text holds at most Width characters, and getAlignedText pads
 * it to exactly Width columns according to Alignment; Draw and the subclasses write that padded
 * text out.
 */
using System;
using Misadex.ConsoleMvp.Helpers;

namespace Misadex.ConsoleMvp.Components
{
    public abstract class MvpTextComponent : MvpComponent
    {
        protected MvpTextComponent(Position position, int width)
        {
            Position = position;
            Width = width;
            Alignment = Alignment.Left;
        }

        public int Width { get; set; }

        public override void Draw()
        {
            base.Draw(() => { Console.Write(getAlignedText()); });
        }

        protected string getAlignedText()
        {
            switch (Alignment)
            {
                case Alignment.Left:
                    return Text.PadRight(Width);
                case Alignment.Center:
                    var pad = Width - Text.Length;
                    // The odd space goes left: Width 10 with abc gives pad 7, so four spaces
                    // before and three after.
                    var l = (int) Math.Ceiling(pad/2m);
                    return Text.PadLeft(l + Text.Length).PadRight(Width);
                case Alignment.Right:
                    return Text.PadLeft(Width);
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected string _text;

        public Alignment Alignment { get; set; }

        public string Text
        {
            get { return _text ?? ""; }
            set
            {
                // A longer value throws instead of being cut, and null is stored as empty; each
                // accepted value redraws.
                if (value != null && value.Length > Width)
                {
                    throw new Exception("Value too long");
                }
                _text = value ?? "";
                Draw();
            }
        }

        public bool SafeAddText(char c)
        {
            return SafeAddText(String.Format("{0}", c));
        }

        /// <summary>
        /// Keeps the last Width characters and returns false when some were dropped: Width 5 with
        /// abcd plus xy gives bcdxy.
        /// </summary>
        public bool SafeAddText(string s)
        {
            var result = true;
            var newText = Text + s;
            if (newText.Length > Width)
            {
                newText = newText.Substring(newText.Length - Width);
                result = false;
            }
            Text = newText;
            return result;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
