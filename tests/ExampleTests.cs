using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using Xunit;

namespace Misadex.ConsoleMvp.Tests
{
    /// <summary>
    /// Runs the example program on an 80x25 terminal made by script, writes keys to it once the
    /// screen is drawn and reads what the screen shows.
    /// </summary>
    public class ExampleTests : IDisposable
    {
        private const string Escape = "\u001b";
        private const string Up = "\u001bOA";
        private const string Down = "\u001bOB";
        private const string ShiftTab = "\u001b[Z";
        private const string Backspace = "\u007f";

        private readonly Process _process;
        private readonly StringBuilder _screen = new StringBuilder();

        public ExampleTests()
        {
            var info = new ProcessStartInfo("script", "-qfec \"stty rows 25 cols 80; mono Misadex.ConsoleMvp.Example.exe\" /dev/null");
            info.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
            info.UseShellExecute = false;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            info.StandardOutputEncoding = Encoding.UTF8;
            info.EnvironmentVariables["TERM"] = "xterm";
            info.EnvironmentVariables["LANG"] = "C.UTF-8";
            _process = Process.Start(info);
            new Thread(read) { IsBackground = true }.Start();
            Assert.True(waitFor("Log:"), "The screen was not drawn");
            Thread.Sleep(500);
        }

        private void read()
        {
            var buffer = new char[4096];
            int n;
            while ((n = _process.StandardOutput.Read(buffer, 0, buffer.Length)) > 0)
            {
                lock (_screen)
                {
                    _screen.Append(buffer, 0, n);
                }
            }
        }

        private bool waitFor(string text)
        {
            for (var i = 0; i < 100; i++)
            {
                lock (_screen)
                {
                    if (_screen.ToString().Contains(text)) return true;
                }
                Thread.Sleep(100);
            }
            return false;
        }

        private void send(params string[] keys)
        {
            foreach (var key in keys)
            {
                _process.StandardInput.Write(key);
                _process.StandardInput.Flush();
                Thread.Sleep(300);
            }
        }

        /// <summary>
        /// A test that failed before the program ended leaves no program waiting for keys.
        /// </summary>
        public void Dispose()
        {
            if (!_process.HasExited) _process.Kill();
        }

        private int exitCode()
        {
            Assert.True(_process.WaitForExit(10000), "The program did not end");
            return _process.ExitCode;
        }

        [Fact]
        public void FillsTheForm()
        {
            // Name "Ann" and Enter logs it; Shift-Tab comes back to add "e"; Down, Tab, Up and
            // Down reach the button only if each moves as it should.
            send("Annx", Backspace, "\r", "pw", ShiftTab, "e", Down, "\t", Up, Down, "\r");

            Assert.True(waitFor("Hello, Anne!"), "No greeting");
            Assert.True(waitFor("Name: Ann"), "The name was not logged");
            Assert.True(waitFor("**"), "The password was not masked");
            send(Escape);
            exitCode();
        }

        [Fact]
        public void TakesACommandLineAfterTheForm()
        {
            // Backspace takes the "x" off the line and Tab adds nothing to it.
            send(Up, "\r", "hi {0}x", Backspace, "\t", "\r");

            Assert.True(waitFor("> hi {0}   "), "The line was not shown as typed");
            send("quit", "\r");
            Assert.Equal(0, exitCode());
        }

        [Fact]
        public void RaisesFunctionKeys()
        {
            send("\u001bOP", "\u001b[15~");

            Assert.True(waitFor("Esc quits"), "No help on F1");
            Assert.True(waitFor("F5 (0)"), "F5 was not logged");
            send(Escape);
            exitCode();
        }

        [Fact]
        public void EndsOnEscape()
        {
            send(Escape);

            Assert.Equal(0, exitCode());
        }
    }
}
