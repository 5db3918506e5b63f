/*
 * Base for the visual elements. Draw wraps a drawing action so that it runs only for a component
 * inside an active view, with the cursor moved to Position and the colours set. The cursor and
 * colours are restored afterwards. Subclasses pass their own action to Draw(Action).
 */
using System;
using Misadex.ConsoleMvp.Helpers;

namespace Misadex.ConsoleMvp.Components
{
    public abstract class MvpComponent : IComponent
    {
        public virtual void Draw()
        {
            Draw(() => { });
        }

        public virtual void Draw(Action drawTask)
        {
            if (Owner == null)
            {
                return;
            }
            if (!Owner.Active)
            {
                return;
            }
            // Locking on the owning view keeps two draws from interleaving their cursor moves and
            // colour changes.
            lock (Owner)
            {
                var top = Console.CursorTop;
                var left = Console.CursorLeft;
                var backgroundColor = Console.BackgroundColor;
                var foregroundColor = Console.ForegroundColor;
                Console.SetCursorPosition(Position.X, Position.Y);
                if (Visible)
                {
                    Console.BackgroundColor = Background;
                    Console.ForegroundColor = Color;
                }
                else
                {
                    // A hidden component is drawn in the window colour on the window colour, so
                    // its drawing action erases it instead.
                    Console.BackgroundColor = Owner.WindowColor;
                    Console.ForegroundColor = Owner.WindowColor;
                }
                drawTask.Invoke();
                Console.SetCursorPosition(left, top);
                Console.BackgroundColor = backgroundColor;
                Console.ForegroundColor = foregroundColor;
            }
        }

        public Position Position { get; set; }

        public MvpView Owner { get; internal set; }

        private bool _visible = true;

        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible == value)
                {
                    return;
                }
                _visible = value;
                // Redraws only on a real change; switching to false paints the component's area in
                // the window colour.
                Draw();
            }
        }

        public ConsoleColor Color { get; set; }

        public ConsoleColor Background { get; set; }
    }
}
