/*
 * A centred grey input that raises ButtonPressed when it is finished with pressed set to true.
 */
using System;
using Misadex.ConsoleMvp.Helpers;

namespace Misadex.ConsoleMvp.Components
{
    public class MvpButton : MvpInput
    {
        public delegate void ButtonPressedHandler(IInputComponent sender);

        public event ButtonPressedHandler ButtonPressed;

        public MvpButton(Position position, int width, int tabOrder = 0)
            : base(position, width, tabOrder)
        {
            Alignment = Alignment.Center;
            Background = ConsoleColor.DarkGray;
            Color = ConsoleColor.Gray;
            ActiveBackground = ConsoleColor.Blue;
            ActiveForeground = ConsoleColor.White;
        }

        protected virtual void OnButtonPressed()
        {
            var handler = ButtonPressed;
            if (handler != null) handler(this);
        }

        public override void Done(bool pressed)
        {
            // The base call clears the active state, redraws and runs any stored done action
            // before the event is raised, so handlers see the button already drawn as inactive.
            base.Done(pressed);
            if (pressed)
            {
                OnButtonPressed();
            }
        }
    }
}
