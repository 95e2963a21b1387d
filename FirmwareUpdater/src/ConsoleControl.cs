/*
 * A read-only console panel for diagnostic lines. Worker tasks write to it too, so text from
 * another thread is handed to the UI thread before it is appended.
 */
using System;
using System.Windows.Forms;

namespace FirmwareUpdater
{
    public partial class ConsoleControl : UserControl
    {
        public ConsoleControl()
        {
            this.InitializeComponent();
        }

        public void Write(string text)
        {
            if (this.textBoxConsole.InvokeRequired)
            {
                this.textBoxConsole.BeginInvoke(new MethodInvoker(() => this.Write(text)));
                return;
            }

            this.textBoxConsole.AppendText(text.Replace("\n", Environment.NewLine));
        }

        public void WriteLine(string text)
        {
            this.Write(text + "\n");
        }
    }
}
