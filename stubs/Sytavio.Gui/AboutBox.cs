/*
 * Stand-ins for the maker's about box and the provider that reads what it shows from the
 * attributes of the calling program's assembly.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Sytavio.Gui.Dialogs
{
    public class AboutBoxInformationProvider
    {
        private readonly Assembly assembly;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public AboutBoxInformationProvider()
        {
            this.assembly = Assembly.GetCallingAssembly();
        }

        public string Title => this.Attribute<AssemblyTitleAttribute>()?.Title ?? this.assembly.GetName().Name;

        public string Version => this.assembly.GetName().Version.ToString();

        public string Product => this.Attribute<AssemblyProductAttribute>()?.Product ?? string.Empty;

        public string Description => this.Attribute<AssemblyDescriptionAttribute>()?.Description ?? string.Empty;

        public string Copyright => this.Attribute<AssemblyCopyrightAttribute>()?.Copyright ?? string.Empty;

        public string Company => this.Attribute<AssemblyCompanyAttribute>()?.Company ?? string.Empty;

        private T Attribute<T>() where T : System.Attribute
        {
            return (T)System.Attribute.GetCustomAttribute(this.assembly, typeof(T));
        }
    }

    public class AboutBox : Form
    {
        public AboutBox(AboutBoxInformationProvider information)
        {
            this.Text = String.Format("About {0}", information.Title);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(360, 170);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, Padding = new Padding(10) };
            foreach (string line in new[] { information.Product, "Version " + information.Version, information.Copyright, information.Company, information.Description })
                layout.Controls.Add(new Label { Text = line, AutoSize = true, Margin = new Padding(3, 3, 3, 3) });

            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right };
            layout.Controls.Add(okButton);
            this.AcceptButton = okButton;
            this.Controls.Add(layout);
        }
    }
}
