/*
 * A screen that owns components, draws them and tracks keyboard focus. AddComponent sets the view
 * as owner, and input components also get a unique tab order and are linked into a ring through
 * their Prev and Next values. Draw resizes the console, clears it in WindowColor and draws the
 * components in the order added. Components draw themselves only once the view is active. An
 * input's SetActive sets ActiveInput, which shows the console cursor only for text inputs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Misadex.ConsoleMvp.Components;
using Misadex.ConsoleMvp.Globals;

namespace Misadex.ConsoleMvp
{
    public class MvpView
    {
        /// <summary>
        /// Keyed by tab order, so enumeration runs in ascending tab order.
        /// </summary>
        internal SortedDictionary<int, IInputComponent> Inputs { get; private set; }

        private readonly List<IComponent> _components;

        public T AddComponent<T>(T component) where T : MvpComponent
        {
            component.Owner = this;
            _components.Add(component);

            var current = component as IInputComponent;
            if (current != null)
            {
                // A taken order is reset so that it gets a new one, and an order of 0 becomes one
                // above the highest key. With keys 0 and 5, an input added with order 5 gets 6,
                // while an unused 3 is kept.
                if (current.TabOrder != 0 && Inputs.ContainsKey(current.TabOrder))
                {
                    current.TabOrder = 0;
                }
                if (current.TabOrder == 0 && Inputs.Any())
                {
                    current.TabOrder = Inputs.Keys.Max() + 1;
                }
                Inputs.Add(current.TabOrder, current);
                setTabOrder();
            }

            return component;
        }

        /// <summary>
        /// Links each input to its neighbours in key order and closes the ring: with orders 1, 2,
        /// 3, input 1 gets Prev 3 and input 3 gets Next 1, and a single input points to itself.
        /// </summary>
        private void setTabOrder()
        {
            IInputComponent prev = null;
            foreach (var component in Inputs.Values)
            {
                if (prev == null)
                {
                    prev = component;
                }
                else
                {
                    component.Prev = prev.TabOrder;
                    prev.Next = component.TabOrder;
                    prev = component;
                }
            }
            if (Inputs.Any())
            {
                var f = Inputs.First().Value;
                var l = Inputs.Last().Value;
                f.Prev = l.TabOrder;
                l.Next = f.TabOrder;
            }
        }

        private IInputComponent _activeInput;

        public IInputComponent ActiveInput
        {
            get { return _activeInput; }
            internal set
            {
                if (value is ITextInputComponent)
                {
                    Console.CursorVisible = true;
                }
                else
                {
                    Console.CursorVisible = false;
                }
                _activeInput = value;
            }
        }

        private bool _active;
        
        public bool Active
        {
            get { return _active;}
            // Only a false-to-true change draws; Draw sets the flag as well.
            set
            {
                if (!_active && value)
                {
                    Draw();
                }
                _active = value;
            }
        }

        public void Draw()
        {
            // Set before the components draw, because each component's Draw returns early while
            // the view is inactive.
            _active = true;
            var top = Console.CursorTop;
            var left = Console.CursorLeft;
            var backgroundColor = Console.BackgroundColor;
            var foregroundColor = Console.ForegroundColor;
            // The console window and buffer are resized to the view so that nothing scrolls; this
            // throws if the size is larger than the console allows. A terminal that can't be
            // resized throws NotSupportedException, which alone is passed over: the view is drawn
            // at the terminal's size.
            try
            {
                Console.WindowHeight = Height;
                Console.WindowWidth = Width;
                Console.BufferHeight = Height;
                Console.BufferWidth = Width;
            }
            catch (NotSupportedException)
            {
            }
            Console.BackgroundColor = WindowColor;
            Console.Clear();
            // Components are drawn in the order added, so later ones overwrite earlier ones where
            // they overlap.
            _components.ForEach(p => p.Draw());
            Console.SetCursorPosition(left, top);
            Console.BackgroundColor = backgroundColor;
            Console.ForegroundColor = foregroundColor;
        }
        
        public ConsoleColor WindowColor { get; set; }

        public int Height { get; set; }

        public int Width { get; set; }

        public MvpView()
        {
            Height = GlobalSettings.Current.WindowHeight;
            Width = GlobalSettings.Current.WindowWidth;
            WindowColor = GlobalSettings.Current.WindowColor;
            Inputs = new SortedDictionary<int, IInputComponent>();
            _components = new List<IComponent>();
            Console.CursorVisible = false;
        }
    }
}
