/*
 * Focusable input contracts; the presenter's key loop uses Prev and Next as indices into the
 * view's inputs.
 */
using System;

namespace Misadex.ConsoleMvp.Components
{
    public interface IInputComponent
    {
        int TabOrder { get; set; }
        int Prev { get; set; }
        int Next { get; set; }

        void SetActive(Action onDoneAction = null);
        /// <summary>
        /// Receives true when Enter finishes the input, false otherwise.
        /// </summary>
        void Done(bool pressed);
    }

    interface ITextInputComponent
    {
        string Text { get; set; }
        // Keep this in this assembly to prevent instantiation
        bool SafeAddText(char keyChar);
        bool SafeAddText(string text);
    }

}
