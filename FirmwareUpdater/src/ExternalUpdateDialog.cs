/*
 * Tells the user about a firmware update that this tool cannot write: the notice's message, its
 * URL, which opens in the browser when clicked, and the version it brings.
 */
using System.Diagnostics;
using System.Windows.Forms;
using Sytavio.FlexConfig.FirmwareUpdate.Model.XmlModel;

namespace FirmwareUpdater
{
    public partial class ExternalUpdateDialog : Form
    {
        public ExternalUpdateDialog(ExternalUpdate externalUpdate)
        {
            this.InitializeComponent();

            this.labelMessage.Text = externalUpdate.Message;
            this.linkLabelUrl.Text = externalUpdate.Url;
            this.labelVersion.Text = "Version: " + externalUpdate.Version;
        }

        private void linkLabelUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(this.linkLabelUrl.Text);
        }
    }
}
