/*
 * Shows the connected unit: its name and type, one row per component with the installed and the
 * available version and a busy indicator, and a message line below them.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FirmwareUpdater
{
    public partial class MainControl : UserControl
    {
        public MainControl()
        {
            // This is the constructor's only step, and the child controls that every setter below
            // writes to exist only after it has run.
            this.InitializeComponent();
        }

        public void SetDeviceName(string name)
        {
            this.labelDeviceName.Text = name;
        }

        public void SetDeviceType(string type)
        {
            this.labelDeviceType.Text = type;
        }

        /// <summary>
        /// Shows or hides the whole version table.
        /// </summary>
        public void SetVersionVisibility(bool visible)
        {
            // Hiding the table hides every row inside it whatever each row's own Visible flag
            // says. Showing it again brings back the rows as their own flags were left.
            this.tableLayoutVersions.Visible = visible;
        }

        public void SetMessage(string message, Color color)
        {
            // Text and color are always set together, so a new message never keeps the color of
            // the previous one.
            this.labelMessage.Text = message;
            this.labelMessage.ForeColor = color;
        }

        public void SetFpgaVisibility(bool visible)
        {
            // This hides the component name and both version labels. It leaves the progress
            // indicator alone, which SetFpgaLoading controls separately.
            SetRowVisibility(visible, this.labelFpga, this.labelFpgaVersion, this.labelNewFpgaVersion);
        }

        public void SetFpgaVersion(string version)
        {
            this.labelFpgaVersion.Text = version;
        }

        public void SetNewFpgaVersion(string version)
        {
            this.labelNewFpgaVersion.Text = version;
        }

        public void SetFpgaColor(Color color)
        {
            // Only the installed-version label is colored, and the available-version label keeps
            // its own color.
            this.labelFpgaVersion.ForeColor = color;
        }

        public void SetFpgaLoading(bool loading)
        {
            this.progressFpga.Visible = loading;
        }

        public void SetFirmwareVisibility(bool visible)
        {
            SetRowVisibility(visible, this.labelFirmware, this.labelFirmwareVersion, this.labelNewFirmwareVersion);
        }

        public void SetFirmwareVersion(string version)
        {
            this.labelFirmwareVersion.Text = version;
        }

        public void SetNewFirmwareVersion(string version)
        {
            this.labelNewFirmwareVersion.Text = version;
        }

        public void SetFirmwareColor(Color color)
        {
            this.labelFirmwareVersion.ForeColor = color;
        }

        public void SetFirmwareLoading(bool loading)
        {
            this.progressFirmware.Visible = loading;
        }

        public void SetPreloaderVisibility(bool visible)
        {
            SetRowVisibility(visible, this.labelPreloader, this.labelPreloaderVersion, this.labelNewPreloaderVersion);
        }

        public void SetPreloaderVersion(string version)
        {
            this.labelPreloaderVersion.Text = version;
        }

        public void SetNewPreloaderVersion(string version)
        {
            this.labelNewPreloaderVersion.Text = version;
        }

        public void SetPreloaderColor(Color color)
        {
            this.labelPreloaderVersion.ForeColor = color;
        }

        public void SetPreloaderLoading(bool loading)
        {
            this.progressPreloader.Visible = loading;
        }

        private static void SetRowVisibility(bool visible, params Control[] controls)
        {
            // params lets each row pass its three labels as one list, and a call with no controls
            // changes nothing.
            foreach (Control control in controls)
                control.Visible = visible;
        }
    }
}
