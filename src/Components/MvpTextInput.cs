/*
 * A focusable text field that raises EnterPressed when it is finished with pressed set to true.
 * While it is active, it keeps the console cursor at the end of its text.
 */
using System;
using Misadex.ConsoleMvp.Helpers;

namespace Misadex.ConsoleMvp.Components
{
    public class MvpTextInput : MvpInput, ITextInputComponent
    {
        public delegate void EnterPressedHandler(IInputComponent sender);

        public MvpTextInput(Position position, int width, int tabOrder = 0)
            : base(position, width, tabOrder)
        {
            Background = ConsoleColor.Gray;
            Color = ConsoleColor.Blue;
            ActiveBackground = ConsoleColor.Blue;
            ActiveForeground = ConsoleColor.White;
        }

        public void Clear()
        {
            Text = "";
        }

        public event EnterPressedHandler EnterPressed;

        protected virtual void OnEnterPressed()
        {
            var handler = EnterPressed;
            if (handler != null) handler(this);
        }

        public override void Draw()
        {
            base.Draw();
            if (IsActive)
            {
                // The base Draw restores the cursor it found, so only the column is set here, to
                // the end of the text.
                Console.CursorLeft = Position.X + Text.Length;
            }
        }

        public override void SetActive(Action actionOnDone = null)
        {
            // Moving the cursor first means the base draw restores it onto this field's row.
            Console.SetCursorPosition(Position.X + Text.Length, Position.Y);
            base.SetActive(actionOnDone);
        }

        public override void Done(bool pressed)
        {
            base.Done(pressed);
            if (pressed)
            {
                OnEnterPressed();
            }
        }
    }
}
