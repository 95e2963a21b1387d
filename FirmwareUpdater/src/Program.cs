/*
 * Applies dark-theme defaults to the shared gradient group-box colours, enables visual styles,
 * then scans the command line for a device address, port, force switch and console switch. It
 * passes these to the updater window, which runs as the main message loop.
 */
using System;
using System.Net;
using System.Windows.Forms;
using Sytavio.Gui.Controls;

namespace FirmwareUpdater
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            // Force the TemperaturerFirmwareUpdate applicaiton window to a dark theme
            GradientGroupBoxBase.DefaultColors.ForceDefault = true;
            GradientGroupBoxBase.DefaultColors.UseWhiteIcons = true;
            GradientGroupBoxBase.DefaultColors.GradientStart = System.Drawing.ColorTranslator.FromHtml("#042738");
            GradientGroupBoxBase.DefaultColors.GradientEnd = System.Drawing.ColorTranslator.FromHtml("#046a75");
            GradientGroupBoxBase.DefaultColors.GradientOffset = -0.99999F;
            GradientGroupBoxBase.DefaultColors.TitleColor = System.Drawing.Color.White;

            Application.EnableVisualStyles();
            // This must run before any window is created, which is why it comes before the window
            // is constructed.
            Application.SetCompatibleTextRenderingDefault(false);

			// Parse command line arguments
			string ip = null;
			// Port stays 0 when absent, and a failed ushort.TryParse also resets it to 0, so
			// "-port 70000" discards any earlier valid port.
			ushort port = 0;
			bool isForceUpdate = false;
			bool enableConsoleDiagnostics = false;
			
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "-ip" && i + 1 < args.Length)
				{
					// An invalid value is not skipped; it is examined as the next option and
					// matches none.
					if (IPAddress.TryParse(args[i + 1], out _))
					{
						ip = args[i + 1];
						i++; // Skip the value in next iteration
					}
				}
				else if (args[i] == "-port" && i + 1 < args.Length)
				{
					if (ushort.TryParse(args[i + 1], out port))
					{
						i++; // Skip the value in next iteration
					}
				}
				else if (args[i] == "-force")
				{
					isForceUpdate = true;
				}
				else if (args[i] == "-console")
				{
					enableConsoleDiagnostics = true;
				}
			}
			
			// If an IP was given as first argument, use it
			if (args.Length >= 1 && IPAddress.TryParse(args[0], out _))
			{
				ip = args[0];
			}

            Application.Run(new FirmwareUpdaterWindow(ip, port, isForceUpdate, enableConsoleDiagnostics));
        }
    }
}
