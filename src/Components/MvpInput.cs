/*
 * Adds focus to a text component. SetActive marks the input active, makes it the owner's active
 * input and redraws it in the active colours. Done clears that state, redraws and runs the action
 * stored on activation. Prev and Next hold neighbouring tab orders, which MvpView fills in when
 * inputs are added.
 */
using System;
using Misadex.ConsoleMvp.Helpers;

namespace Misadex.ConsoleMvp.Components
{
    public abstract class MvpInput : MvpTextComponent, IInputComponent
    {
        /// <summary>
        /// Stays set across activations; a later SetActive without an action keeps running the
        /// earlier one.
        /// </summary>
        protected Action ActionOnDone;

        public MvpInput(Position position, int width, int tabOrder = 0)
            : base(position, width)
        {
            TabOrder = tabOrder;
        }

        public bool IsActive { get; protected set; }

        public ConsoleColor ActiveBackground { get; set; }

        public ConsoleColor ActiveForeground { get; set; }

        public override void Draw()
        {
            base.Draw(() =>
            {
                if (IsActive)
                {
                    Console.ForegroundColor = ActiveForeground;
                    Console.BackgroundColor = ActiveBackground;
                }
                Console.WriteLine(getAlignedText());
            });
        }

        public int Prev { get; set; }

        public int Next { get; set; }

        public int TabOrder { get; set; }

        public virtual void SetActive(Action actionOnDone = null)
        {
            IsActive = true;
            // Needs an owner; an input not yet added to a view throws NullReferenceException here.
            Owner.ActiveInput = this;
            if (actionOnDone != null)
            {
                ActionOnDone = actionOnDone;
            }
            Draw();
        }

        public virtual void Done(bool pressed)
        {
            IsActive = false;
            Draw();
            if (ActionOnDone != null)
            {
                ActionOnDone.Invoke();
            }
        }
    }
}
