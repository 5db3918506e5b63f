/*
 * Draws a text input's value as asterisks of the same length.
 */
using Misadex.ConsoleMvp.Helpers;

namespace Misadex.ConsoleMvp.Components
{
    public class MvpPassword : MvpTextInput
    {
        public MvpPassword(Position position, int width)
            : base(position, width) {}

        public override void Draw()
        {
            var realText = Text;
            // The field is swapped directly, since the Text setter would call Draw again.
            _text = "".PadLeft(realText.Length, '*');
            base.Draw();
            _text = realText;
        }
    }
}
