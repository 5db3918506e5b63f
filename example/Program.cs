using System;
using Misadex.ConsoleMvp.Components;
using Misadex.ConsoleMvp.Globals;
using Misadex.ConsoleMvp.Helpers;

namespace Misadex.ConsoleMvp.Example
{
    /// <summary>
    /// A form with a name, a password and a button, an output area for messages and a log, framed
    /// at the size that GlobalSettings gives.
    /// </summary>
    public class ExampleView : MvpView
    {
        public MvpTextInput Name { get; private set; }

        public MvpButton Ok { get; private set; }

        public MvpOutputArea Messages { get; private set; }

        public MvpList<string> Log { get; private set; }

        public ExampleView()
        {
            AddComponent(new MvpBox(MvpBox.BorderType.Double, 0, 0, Width, Height));
            AddComponent(new MvpHeading(new Position(4, 2), 1, Width - 8)).Text = "Misadex.ConsoleMvp example";
            AddComponent(new MvpLabel(new Position(3, 5))).Text = "Name:";
            Name = AddComponent(new MvpTextInput(new Position(14, 5), 20));
            AddComponent(new MvpLabel(new Position(3, 6))).Text = "Password:";
            AddComponent(new MvpPassword(new Position(14, 6), 20));
            Ok = AddComponent(new MvpButton(new Position(14, 8), 10));
            Ok.Text = "OK";
            AddComponent(new MvpLabel(new Position(3, 10))).Text = "Messages:";
            Messages = AddComponent(new MvpOutputArea(new Position(3, 11), Width - 6, 5));
            AddComponent(new MvpLabel(new Position(3, 17))).Text = "Log:";
            Log = AddComponent(new MvpList<string>(new Position(3, 18), Width - 6, Height - 20));
        }
    }

    /// <summary>
    /// Starts in the name field; the button greets and leaves the form for the command line, where
    /// a typed line and Enter is echoed and "quit" ends the program.
    /// </summary>
    public class ExamplePresenter : MvpPresenter<ExampleView>
    {
        public ExamplePresenter()
        {
            View.Name.EnterPressed += sender => View.Log.Add("Name: " + View.Name.Text);
            View.Ok.ButtonPressed += okPressed;
            EnterPressed += linePressed;
            FkeyPressed += (sender, key, modifiers) => View.Log.Add(string.Format("{0} ({1})", key, modifiers));
            F1Pressed += (sender, modifiers) => View.Messages.AddLine("Tab, Shift-Tab and the arrows move, Enter confirms, Esc quits");
            View.Name.SetActive();
        }

        private void okPressed(IInputComponent sender)
        {
            View.Messages.AddLine("Hello, {0}! Type a line and Enter, or quit.", View.Name.Text);
            SoundFactory.Play(Sfx.MagicChime01);
            ClearInput();
        }

        private void linePressed(MvpPresenter<ExampleView> sender, string buffer)
        {
            View.Messages.AddLine("> {0}", buffer);
            if (buffer == "quit")
            {
                Break();
            }
        }
    }

    public static class Program
    {
        public static void Main()
        {
            new ExamplePresenter().Run();
        }
    }
}
