using System;

namespace Misadex.ConsoleMvp
{
    /// <summary>
    /// Presenter for one view: draws it, then reads keys in Run until Escape or Break, routing them
    /// to the active input or to the key buffer.
    /// </summary>
    public class MvpPresenter<T> where T : MvpView, new()
    {
        private bool _exit;

        public T View { get; private set; }

        /// <summary>
        /// Protected, so only subclasses create presenters; the view is built here through the
        /// new() constraint.
        /// </summary>
        protected MvpPresenter()
        {
            View = new T();
            _exit = false;
            KeyBuffer = string.Empty;
            ExitOnEscape = true;
        }

        /// <summary>
        /// Takes effect after the current key is handled; the loop checks the flag before editing
        /// input and at the end of each pass.
        /// </summary>
        public void Break()
        {
            _exit = true;
        }

        public bool ExitOnEscape { get; set; }

        #region Events

        public delegate void FGenericPressedHandler(MvpPresenter<T> sender, ConsoleKey key, ConsoleModifiers modifiers);
        public event FGenericPressedHandler FkeyPressed;

        public delegate void FSpecificPressedHandler(MvpPresenter<T> sender, ConsoleModifiers modifiers);

        public event FSpecificPressedHandler F1Pressed;
        public event FSpecificPressedHandler F2Pressed;
        public event FSpecificPressedHandler F3Pressed;
        public event FSpecificPressedHandler F4Pressed;
        public event FSpecificPressedHandler F5Pressed;
        public event FSpecificPressedHandler F6Pressed;
        public event FSpecificPressedHandler F7Pressed;
        public event FSpecificPressedHandler F8Pressed;
        public event FSpecificPressedHandler F9Pressed;
        public event FSpecificPressedHandler F10Pressed;
        public event FSpecificPressedHandler F11Pressed;
        public event FSpecificPressedHandler F12Pressed;

        /// <summary>
        /// The generic handler fires first, then the one for the matching key. F13 to F24 only
        /// reach the generic handler.
        /// </summary>
        private void OnFkeyPressed(ConsoleKey key, ConsoleModifiers modifiers)
        {
            if (FkeyPressed != null) FkeyPressed(this, key, modifiers);

            if (key == ConsoleKey.F1) onFkeyPressed(F1Pressed, modifiers);
            if (key == ConsoleKey.F2) onFkeyPressed(F2Pressed, modifiers);
            if (key == ConsoleKey.F3) onFkeyPressed(F3Pressed, modifiers);
            if (key == ConsoleKey.F4) onFkeyPressed(F4Pressed, modifiers);
            if (key == ConsoleKey.F5) onFkeyPressed(F5Pressed, modifiers);
            if (key == ConsoleKey.F6) onFkeyPressed(F6Pressed, modifiers);
            if (key == ConsoleKey.F7) onFkeyPressed(F7Pressed, modifiers);
            if (key == ConsoleKey.F8) onFkeyPressed(F8Pressed, modifiers);
            if (key == ConsoleKey.F9) onFkeyPressed(F9Pressed, modifiers);
            if (key == ConsoleKey.F10) onFkeyPressed(F10Pressed, modifiers);
            if (key == ConsoleKey.F11) onFkeyPressed(F11Pressed, modifiers);
            if (key == ConsoleKey.F12) onFkeyPressed(F12Pressed, modifiers);
        }
        private void onFkeyPressed(FSpecificPressedHandler eventHandler, ConsoleModifiers modifiers)
        {
            if (eventHandler != null) eventHandler(this, modifiers);
        }

        public delegate void EnterPressedHandler(MvpPresenter<T> sender, string buffer);
        public event EnterPressedHandler EnterPressed;
        private void OnEnterPressed(string buffer)
        {
            if (EnterPressed != null) EnterPressed(this, buffer);
        }

        #endregion

        public string KeyBuffer { get; private set; }

        /// <summary>
        /// The active input is cleared before Done so the next pass of Run sees no form and falls
        /// back to the key buffer. Throws if no input is active.
        /// </summary>
        protected void ClearInput()
        {
            var input = View.ActiveInput;       // Need the element
            View.ActiveInput = null;            // Clear the property so the loop doesn't catch it
            input.Done(false);                  // Complete the input
        }

        public void Run()
        {
            // Turn on cursor if we have a form, turn off if we don't
            Console.CursorVisible = (View.ActiveInput != null);

            // Draw the screen
            View.Draw();

            // Loop until we get an exit signal
            bool bInput;
            do
            {
                bInput = (View.ActiveInput != null);
                // Intercepted, so the key is not echoed and the view decides what appears on
                // screen.
                ConsoleKeyInfo cki = Console.ReadKey(true);

                // Escape still reaches the input below only when ExitOnEscape is off; otherwise
                // Break skips it.
                if (ExitOnEscape && cki.KeyChar == Convert.ToChar(27))
                    Break();

                // Pass any fkey pressed to handlers (including subclasses)
                if (cki.Key >= ConsoleKey.F1 && cki.Key <= ConsoleKey.F24)
                    OnFkeyPressed(cki.Key, cki.Modifiers);

                // Only process input if we haven't exited
                if (!_exit)
                {
                    // Taken from before the read, so a handler that changes ActiveInput only
                    // affects the next key.
                    if (bInput)
                    {
                        // Get the text element and do some simple bounds checking
                        var element = View.ActiveInput as Components.ITextInputComponent;
                        // Arrow keys and other non-character keys give KeyChar 0, which the switch
                        // handles by Key instead. Enter, Backspace and Tab are taken by Key, as a
                        // terminal may give LF for Enter and 0 for Backspace and Shift-Tab.
                        int keyChar = cki.Key == ConsoleKey.Enter ? 13 : cki.Key == ConsoleKey.Backspace ? 8 : cki.Key == ConsoleKey.Tab ? 9 : cki.KeyChar;

                        // Course of action for this keypress
                        bool isDone = false;
                        // Stays -1 when focus stays put; any value of 0 or more is used as an
                        // index into Inputs.
                        int forceControlID = -1;

                        // Allow a switch with casting
                        switch (keyChar)
                        {
                            // Up and Down move to Prev and Next; every other non-character key is
                            // ignored.
                            case 0:
                                if (cki.Key == ConsoleKey.UpArrow) forceControlID = View.ActiveInput.Prev;
                                if (cki.Key == ConsoleKey.DownArrow) forceControlID = View.ActiveInput.Next;
                                break;
                            // Backspace deletes only the last character; an empty text is left
                            // unchanged.
                            case 8:
                                // Make sure we have something to remove and remove the right-most
                                if (element != null && element.Text.Length > 0)
                                    element.Text = element.Text.Substring(0, element.Text.Length - 1);
                                break;
                            // Shift-Tab goes back and Tab goes forward; any other modifier, such
                            // as Ctrl+Shift, also moves forward.
                            case 9:
                                // Loop around either way
                                forceControlID = (cki.Modifiers != ConsoleModifiers.Shift ? View.ActiveInput.Next : View.ActiveInput.Prev);
                                break;
                            // Enter confirms the field with Done(true) before moving to Next; Tab
                            // and the arrows move with Done(false).
                            case 13:
                                isDone = true;
                                forceControlID = View.ActiveInput.Next;
                                break;
                            default:
                                if (element != null) element.SafeAddText(cki.KeyChar);
                                break;
                        }

                        // Overriding the element doesn't work on textboxes so do this manually
                        if (forceControlID >= 0)
                        {
                            View.ActiveInput.Done(isDone);
                            // A handler that called ClearInput has left the form: focus stays out
                            if (View.ActiveInput != null)
                                View.Inputs[forceControlID].SetActive();
                        }

                    }
                    else
                    {
                        // Populate KeyBuffer and Enter Event
                        if (cki.Key == ConsoleKey.Enter)
                        {
                            // The buffer is cleared only after handlers get it, so they see the
                            // whole line.
                            OnEnterPressed(KeyBuffer);
                            KeyBuffer = string.Empty;
                        }
                        // Backspace deletes the last character; Tab and other control keys are
                        // not added to the line.
                        else if (cki.Key == ConsoleKey.Backspace && KeyBuffer.Length > 0)
                            KeyBuffer = KeyBuffer.Substring(0, KeyBuffer.Length - 1);
                        else if (!char.IsControl(cki.KeyChar))
                            KeyBuffer += cki.KeyChar;
                    }
                }
            } while (!_exit);

            // Always reset exit flag and view active
            _exit = false;          // Reset in case we want this to loop again
            // Reset so that Run can be called again on the same presenter.
            View.Active = false;    // We aren't active anymore
        }
    }
}
