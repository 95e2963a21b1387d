/*
 * Drives a form that reads a networked unit's FPGA, firmware and preloader versions and compares
 * them with the versions in the loaded firmware package. It writes whichever FPGA and firmware
 * images are still pending. Connecting and flashing run on background tasks and share the window's
 * fields: the address, the device versions, the package versions and the per-component "updated"
 * flags. Each flashing pass writes at most one image and then hands over to a reconnect loop,
 * which waits for the unit to come back and starts the next pass. UpdateUiFields redraws the whole
 * form from those fields on the UI thread after every step.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Sytavio.Hardware.Communications;
using System.Threading.Tasks;
using System.Globalization;
using Sytavio.Gui.Dialogs;
using System.Reflection;
using Sytavio.FlexConfig.FirmwareUpdate.Model;
using Sytavio.FlexConfig.FirmwareUpdate.Model.Converter;
using Sytavio.FlexConfig.FirmwareUpdate.Model.XmlModel;
using Sytavio.Gui.Controls;
using Version = System.Version;
using MethodInvoker = System.Windows.Forms.MethodInvoker;

namespace FirmwareUpdater
{
    public partial class FirmwareUpdaterWindow : Form
    {
        /// <summary>
        /// Supplies the version shown in the title bar and the content of the About box.
        /// </summary>
        readonly AboutBoxInformationProvider assemblyInfo;

        /// <summary>
        /// Address and port used by every Communication instance this window opens; set by the
        /// constructor or by ConnectToDeviceThread before any background work starts.
        /// </summary>
        string currentIpAddress = null;
        ushort currentPort = 0;

        /// <summary>
        /// Versions read from the unit by ConnectToDevice; null means that part could not be read,
        /// except for firmware and preloader, which fall back to 0.0.
        /// </summary>
        Version connectedDeviceFpgaVersion = null;
        Version connectedDeviceFirmwareVersion = null;
        Version connectedDevicePreloaderVersion = null;

        /// <summary>
        /// Display text for the unit; type and revision are also the keys used to look up images in
        /// the firmware package.
        /// </summary>
        string connectedDeviceName = null;
        string connectedDeviceType = null;
        string connectedDeviceRevision = null;
        /// <summary>
        /// Raw hardware type, kept because GetFirmwareVersion needs it to pick which application
        /// entry to read.
        /// </summary>
        Types connectedDeviceHwType = Types.NotSpecified;

        /// <summary>
        /// Versions the package offers for this type and revision; null means the package has no
        /// image for that component.
        /// </summary>
        Version updateFpgaVersion = null;
        Version updateFirmwareVersion = null;
        Version updatePreloaderVersion = null;

        /// <summary>
        /// Package entry for a firmware update the package lists as external; its Version is a
        /// string that is parsed whenever it is compared.
        /// </summary>
        ExternalUpdate externalFirmwareUpdate = null;

        /// <summary>
        /// Accumulates flashing failures as a comma-separated text; it is shown in
        /// labelUpdateWarning whenever no flash is running.
        /// </summary>
        string errorMessage = null;

        /// <summary>
        /// True from the moment flashing starts until the last pass or the reconnect timeout ends;
        /// it blocks closing the form and keeps the buttons locked in UpdateUiFields.
        /// </summary>
        bool isFlashing = false;
        /// <summary>
        /// True means nothing is left to write for that component, either because it is current or
        /// because an attempt was already made; SetFlashedUpdates sets these and FlashUpdates
        /// consumes them.
        /// </summary>
        bool updatedFpga = false;
        bool updatedFirmware = false;
        bool updatedPreloader = false;

        /// <summary>
        /// Set when no address was passed in, so the address and port boxes are unlocked again
        /// after each connection.
        /// </summary>
        readonly bool manualMode;
        /// <summary>
        /// Set by ConnectToDevice on failure; UpdateUiFields then clears the form instead of
        /// showing versions.
        /// </summary>
        bool connectingFailed = false;

        /// <summary>
        /// When true, every component that has a package image is treated as pending, whatever
        /// version the unit reports.
        /// </summary>
        readonly bool forceUpdateMode;
        private readonly bool consoleIsVisible;

        public FirmwareUpdaterWindow(string ipAddress, ushort port, bool forceUpdateMode = false, bool consoleIsVisible = false)
        {
            // The designer controls must exist before ClearUiFields and the console writes below
            // touch them.
            InitializeComponent();

            this.assemblyInfo = new AboutBoxInformationProvider();
            this.forceUpdateMode = forceUpdateMode;
            this.consoleIsVisible = consoleIsVisible;

            this.ClearUiFields();

            if (FwPackage.FirmwarePackage?.UpdateInfo != null)
                this.consoleControl.WriteLine("Finished loading FW-Update.fwpack");
            else
                this.consoleControl.WriteLine("Could not load the firmware package");

            // Removing the console's height from the form shrinks the window to fit the remaining
            // rows.
            if (!this.consoleIsVisible)
            {
                this.consoleControl.Visible = false;
                this.Height -= this.consoleControl.Height;
            }

            // An empty address leaves the fields editable and skips the automatic connect, because
            // ConnectToDeviceThread ignores an empty address when Load calls it.
            if (String.IsNullOrEmpty(ipAddress))
            {
                this.manualMode = true;
                return;
            }

            this.currentIpAddress = ipAddress;
            this.currentPort = port;

            this.tbrIPAddress.Text = ipAddress;
            this.ntbPort.Text = port.ToString();

            // With an address given on the command line, the target is fixed and the user cannot
            // change it or reconnect elsewhere.
            this.tbrIPAddress.Enabled = false;
            this.ntbPort.Enabled = false;
            this.buttonConnect.Enabled = false;
        }

        /// <summary>
        /// Runs once the form is shown and starts the automatic connection when an address was
        /// supplied.
        /// </summary>
        private void FirmwareUpdaterWindow_Load(object sender, EventArgs e)
        {
            FirmwarePackage firmwarePackage = FwPackage.FirmwarePackage;
            if (firmwarePackage?.UpdateInfo != null)
                this.Text = $"Firmware Updater {this.assemblyInfo.Version} (FwPack {firmwarePackage.UpdateInfo.Version})";

            // Starts the background connection only; the form stays responsive while the unit is
            // queried.
            ConnectToDeviceThread(this.currentIpAddress, this.currentPort);
        }

        /// <summary>
        /// Stores the target and starts ConnectToDevice on a thread-pool task; connectingFailed is
        /// reset first so a previous failure does not hide the new result.
        /// </summary>
        private void ConnectToDeviceThread(string ipAddress, ushort port)
        {
            if (String.IsNullOrEmpty(ipAddress))
                return;

            this.connectingFailed = false;
            this.currentIpAddress = ipAddress;
            this.currentPort = port;
            Task.Factory.StartNew(this.ConnectToDevice);
        }

        /// <summary>
        /// Writes the reason for the last failed call; it returns early when there is no connection
        /// or LastResult reports success.
        /// </summary>
        private void PrintErrorMessage(Communication com)
        {
            if (com == null || com.LastResult)
                return;

            string message = com.LastResult.ToString();
            // Falls back to the result type when the result carries no text.
            if (String.IsNullOrEmpty(message))
                message = com.LastResult.ResultType.ToString();

            this.consoleControl.WriteLine(String.Format(CultureInfo.CurrentCulture, "Connection error: {0}", message));
        }

        /// <summary>
        /// Background entry point for a user-started connection: it queries the unit, computes
        /// which components still need flashing, and then redraws the form.
        /// </summary>
        private void ConnectToDevice()
        {
            this.consoleControl.WriteLine(String.Format(CultureInfo.CurrentCulture, "Connecting to {0}:{1}...", this.currentIpAddress, this.currentPort));

            // SetFlashedUpdates runs only after a successful query, because it compares the device
            // and package versions that ConnectToDevice has just filled in.
            if (this.ConnectToDevice(true))
                this.SetFlashedUpdates();
            else
                this.consoleControl.WriteLine("Connection lost");

            this.consoleControl.WriteLine(String.Empty);
            this.UpdateUiFields();
        }

        /// <summary>
        /// A marquee bar shows activity of unknown length; the continuous style with no value shows
        /// an idle bar.
        /// </summary>
        private void ProgressbarActive(bool enabled)
        {
            this.flashProgressBar.Style = enabled ? ProgressBarStyle.Marquee : ProgressBarStyle.Continuous;
        }

        /// <summary>
        /// Resets every displayed value to "-" and disables the update button until a successful
        /// connection re-enables it.
        /// </summary>
        private void ClearUiFields()
        {
            this.labelConnectionError.Text = null;
            this.labelUpdateWarning.Text = null;
            this.buttonUpdateFirmware.Enabled = false;

            this.mainControl.SetDeviceName("-");
            this.mainControl.SetDeviceType("-");

            this.mainControl.SetFpgaVisibility(true);
            this.mainControl.SetFpgaVersion("-");
            this.mainControl.SetFpgaColor(Color.Black);
            this.mainControl.SetNewFpgaVersion("-");

            this.mainControl.SetFirmwareVisibility(true);
            this.mainControl.SetFirmwareVersion("-");
            this.mainControl.SetFirmwareColor(Color.Black);
            this.mainControl.SetNewFirmwareVersion("-");

            this.mainControl.SetPreloaderVisibility(true);
            this.mainControl.SetPreloaderVersion("-");
            this.mainControl.SetPreloaderColor(Color.Black);
            this.mainControl.SetNewPreloaderVersion("-");

            this.mainControl.SetMessage("", Color.Black);

            this.ProgressbarActive(false);
        }

        /// <summary>
        /// Redraws the form from the shared fields; calls from worker tasks are re-posted to the UI
        /// thread through Invoke and then return.
        /// </summary>
        private void UpdateUiFields()
        {
            if (this.mainControl.InvokeRequired)
            {
                this.mainControl.Invoke(new MethodInvoker(this.UpdateUiFields));
                return;
            }

            // On a failed connection the form shows only the error text, and Connect is re-enabled
            // so the user can try again.
            if (this.connectingFailed)
            {
                this.ClearUiFields();
                this.labelConnectionError.Text = "Could not connect to the device";
                this.buttonConnect.Enabled = true;
                this.buttonUpdateFirmware.Enabled = false;
                return;
            }

            this.LoadingAnimationFpga(false);
            this.LoadingAnimationFirmware(false);
            this.LoadingAnimationPreloader(false);

            // While flashing, the buttons and address fields stay locked and only the version
            // display is refreshed.
            if (!this.isFlashing)
            {
                this.ProgressbarActive(false);
                this.buttonConnect.Enabled = true;
                // The update button stays usable as long as any of the three components is still
                // pending.
                this.buttonUpdateFirmware.Enabled = !(this.updatedFpga && this.updatedFirmware && this.updatedPreloader);
                this.labelUpdateWarning.Text = this.errorMessage;

                if (this.manualMode)
                {
                    this.tbrIPAddress.Enabled = true;
                    this.ntbPort.Enabled = true;
                }
            }

            this.labelConnectionError.Text = null;

            this.mainControl.SetDeviceName(this.connectedDeviceName);
            this.mainControl.SetDeviceType(this.connectedDeviceType + "\n" + this.connectedDeviceRevision);

            // set the fpga version
            if (this.connectedDeviceFpgaVersion != null && this.updateFpgaVersion != null)
            {
                this.mainControl.SetFpgaVisibility(true);
                this.mainControl.SetFpgaVersion(this.connectedDeviceFpgaVersion.ToString());
                this.mainControl.SetNewFpgaVersion(this.updateFpgaVersion.ToString());
                this.mainControl.SetFpgaColor(this.connectedDeviceFpgaVersion < this.updateFpgaVersion ? Color.Orange : Color.Green);
            }
            else
                this.mainControl.SetFpgaVisibility(false);

            // set the firmware/application version
            if (this.connectedDeviceFirmwareVersion != null && this.updateFirmwareVersion != null)
            {
                this.mainControl.SetFirmwareVisibility(true);
                this.mainControl.SetNewFirmwareVersion(this.updateFirmwareVersion.ToString());
                this.mainControl.SetFirmwareColor(this.connectedDeviceFirmwareVersion < this.updateFirmwareVersion ? Color.Orange : Color.Green);
                // 0.0 is the placeholder ConnectToDevice stores when the firmware version could
                // not be read, so it is shown as "?" while still comparing as older than any
                // update.
                if (this.connectedDeviceFirmwareVersion.Major == 0 && this.connectedDeviceFirmwareVersion.Minor == 0)
                    this.mainControl.SetFirmwareVersion("?");
                else
                    this.mainControl.SetFirmwareVersion(this.connectedDeviceFirmwareVersion.ToString());
            }
            else if (this.connectedDeviceFirmwareVersion != null && this.externalFirmwareUpdate != null && this.externalFirmwareUpdate.Version != null)
            {
                this.mainControl.SetFirmwareVisibility(true);
                this.mainControl.SetNewFirmwareVersion(this.externalFirmwareUpdate.Version);
                this.mainControl.SetFirmwareColor(this.connectedDeviceFirmwareVersion < Version.Parse(this.externalFirmwareUpdate.Version) ? Color.Orange : Color.Green);
                if (this.connectedDeviceFirmwareVersion.Major == 0 && this.connectedDeviceFirmwareVersion.Minor == 0)
                    this.mainControl.SetFirmwareVersion("?");
                else
                    this.mainControl.SetFirmwareVersion(this.connectedDeviceFirmwareVersion.ToString());
            }
            else
                this.mainControl.SetFirmwareVisibility(false);

            // set the preloader version
            if (this.connectedDevicePreloaderVersion != null && this.updatePreloaderVersion != null)
            {
                this.mainControl.SetPreloaderVisibility(true);
                this.mainControl.SetPreloaderVersion(this.connectedDevicePreloaderVersion.ToString());
                this.mainControl.SetNewPreloaderVersion(this.updatePreloaderVersion.ToString());
                this.mainControl.SetPreloaderColor(this.connectedDevicePreloaderVersion < this.updatePreloaderVersion ? Color.Orange : Color.Green);
            }
            else
                this.mainControl.SetPreloaderVisibility(false);

            // No component has both a device and a package version, so nothing can be compared and
            // the version area is hidden.
            if ((this.connectedDeviceFpgaVersion == null || this.updateFpgaVersion == null) &&
                (this.connectedDeviceFirmwareVersion == null || (this.updateFirmwareVersion == null && this.externalFirmwareUpdate == null)) &&
                (this.connectedDevicePreloaderVersion == null || this.updatePreloaderVersion == null))
            {
                this.mainControl.SetVersionVisibility(false);
                this.mainControl.SetMessage("no update available for the connected device", Color.Orange);
                return;
            }

            // Every comparable component is at least the package version, including any external
            // firmware update, so the unit counts as current.
            if ((this.connectedDeviceFpgaVersion == null || this.updateFpgaVersion == null || this.connectedDeviceFpgaVersion >= this.updateFpgaVersion) &&
                ((this.connectedDeviceFirmwareVersion == null || this.updateFirmwareVersion == null || this.connectedDeviceFirmwareVersion >= this.updateFirmwareVersion) && (this.externalFirmwareUpdate == null || this.externalFirmwareUpdate.Version == null || (this.connectedDeviceFirmwareVersion >= Version.Parse(this.externalFirmwareUpdate.Version)))) &&
                (this.connectedDevicePreloaderVersion == null || this.updatePreloaderVersion == null || this.connectedDevicePreloaderVersion >= this.updatePreloaderVersion))
            {
                this.mainControl.SetVersionVisibility(true);
                this.mainControl.SetMessage("connected device is up to date", Color.Green);
                return;
            }

            this.mainControl.SetVersionVisibility(true);
            this.mainControl.SetMessage("update available", Color.Orange);

            // External updates cannot be written by this tool; the user is shown a modal dialog
            // about them whenever an update is reported as available.
            if (this.externalFirmwareUpdate != null)
            {
                using (ExternalUpdateDialog dialog = new ExternalUpdateDialog(this.externalFirmwareUpdate))
                    dialog.ShowDialog();
            }
        }

        /// <summary>
        /// Opens a short-lived connection and fills the device fields in a fixed order. The version
        /// probe and the hardware config are required, and failing either sets connectingFailed and
        /// returns false. Name, FPGA, firmware and preloader are optional. With printErrorMessage
        /// false, as during reconnect polling, most diagnostic lines are left out of the console.
        /// </summary>
        private bool ConnectToDevice(bool printErrorMessage)
        {
            using (Communication com = new Communication(this.currentIpAddress, this.currentPort))
            {
                // GetVersion serves as the reachability probe; both a null reply and a failed
                // LastResult count as no connection.
                if ((com.GetVersion() == null) || (!com.LastResult))
                {
                    if (printErrorMessage)
                    {
                        this.consoleControl.WriteLine("Could not connect to the device");
                        this.PrintErrorMessage(com);
                    }

                    this.connectingFailed = true;
                    return false;
                }

                this.consoleControl.WriteLine("Connection established");

                this.connectedDeviceName = com.GetDeviceName();
                if (!com.LastResult)
                {
                    if (printErrorMessage)
                    {
                        this.consoleControl.WriteLine("Could not get the device name");
                        this.PrintErrorMessage(com);
                    }
                }
                else if (!String.IsNullOrEmpty(this.connectedDeviceName))
                    this.consoleControl.WriteLine(String.Format(CultureInfo.CurrentCulture, "Device name: {0}", this.connectedDeviceName));

                // The hardware config is mandatory because its type selects the package images and
                // the firmware entry read below.
                HardwareConfigInfo hwConfig = com.GetHwConfig();
                if (hwConfig == null || !com.LastResult)
                {
                    this.consoleControl.WriteLine("Could not resolve the hardware information");
                    if (printErrorMessage)
                        this.PrintErrorMessage(com);
                    this.connectingFailed = true;
                    return false;
                }

                // Without a name from the unit, the serial number is used as a readable fallback.
                if (String.IsNullOrEmpty(this.connectedDeviceName))
                {
                    this.connectedDeviceName = String.Format(CultureInfo.CurrentCulture, "Serial [{0}]", hwConfig.SerialNumber);
                    if (printErrorMessage)
                        this.consoleControl.WriteLine(String.Format(CultureInfo.CurrentCulture, "Device name: Serial [{0}]", hwConfig.SerialNumber));
                }

                // This must be set before GetFirmwareVersion runs, which reads it to choose the
                // application type.
                this.connectedDeviceHwType = hwConfig.Type;
                this.connectedDeviceType = DeviceTypeConverter.ConvertToDeviceProperty(hwConfig.Type);
                this.connectedDeviceRevision = DeviceRevisionConverter.ConvertToDeviceProperty(hwConfig.Type);

                if (printErrorMessage)
                    this.consoleControl.WriteLine(String.Format(CultureInfo.CurrentCulture, "Device Type: {0} - {1}", this.connectedDeviceType, this.connectedDeviceRevision));

                this.connectedDeviceFpgaVersion = this.GetFpgaVersion(com);
                if (this.connectedDeviceFpgaVersion == null || !com.LastResult)
                {
                    if (printErrorMessage)
                    {
                        this.consoleControl.WriteLine("Could not get the fpga version");
                        this.PrintErrorMessage(com);
                    }

                    // A reply with a failed LastResult is discarded so the FPGA row is hidden
                    // instead of showing a stale value.
                    this.connectedDeviceFpgaVersion = null;
                }
                else
                    this.consoleControl.WriteLine(String.Format(CultureInfo.CurrentCulture, "FPGA Version: {0}", this.connectedDeviceFpgaVersion.ToString()));

                this.connectedDeviceFirmwareVersion = this.GetFirmwareVersion(com);
                if (this.connectedDeviceFirmwareVersion == null || !com.LastResult)
                {
                    // An unreadable firmware version becomes 0.0, which compares lower than any
                    // package version, so a firmware update is offered.
                    this.connectedDeviceFirmwareVersion = new Version(0, 0);

                    if (printErrorMessage)
                    {
                        this.consoleControl.WriteLine("Could not get the firmware version - a firmware update seems to be appropriated");
                        this.PrintErrorMessage(com);
                    }
                }
                else
                    this.consoleControl.WriteLine(String.Format(CultureInfo.CurrentCulture, "Firmware Version: {0}", this.connectedDeviceFirmwareVersion.ToString()));

                this.connectedDevicePreloaderVersion = this.GetPreloaderVersion(com);
                if (this.connectedDevicePreloaderVersion == null || com.LastResult)
                {
                    // The preloader version is stored as 0.0 in this branch; it is written to the
                    // console only in the other branch.
                    this.connectedDevicePreloaderVersion = new Version(0, 0);
                }
                else
                    this.consoleControl.WriteLine(String.Format(CultureInfo.CurrentCulture, "Preloader Version: {0}", this.connectedDevicePreloaderVersion.ToString()));
            }

            // The package lookup needs the type and revision strings set above, so it runs only
            // after a successful query.
            this.CheckForAvailableUpdate();

            return true;
        }

        /// <summary>
        /// Returns the version of the first stored image in the FALLBACK category, or null if the
        /// unit lists none or the query returns nothing.
        /// </summary>
        private Version GetFpgaVersion(Communication com)
        {
            FpgaImageInfo fpgaInfo = com.GetFpgaImagesInfo();
            if (fpgaInfo != null)
            {
                foreach (StoreFpgaImage image in fpgaInfo.StoredImages)
                    if (image.FpgaImageCatgory == FpgaImageCatgory.FALLBACK)
                        return image.Version;
            }
            return null;
        }

        /// <summary>
        /// Picks the application entry whose type is 2 for the four listed hardware types and 0 for
        /// all others, and builds a four-part version from it; it returns null when no entry
        /// matches.
        /// </summary>
        private Version GetFirmwareVersion(Communication com)
        {
            ApplicationsVersion appVersion = com.GetApplicationsVersion();
            if (appVersion != null)
            {
                int fallbackType =
                    this.connectedDeviceHwType == Types.FlexSystem_XS_0A01_01 ||
                    this.connectedDeviceHwType == Types.FlexSystem_XS_Squared_0C01_01 ||
                    this.connectedDeviceHwType == Types.FlexSystem_XS_Cubed_0D01_01 ||
                    this.connectedDeviceHwType == Types.FlexSystem_M_0A01_01 ? 2 : 0;

                for (int i = 0; i < appVersion.Count; ++i)
                {
                    ApplicationVersion val = appVersion.ApplicationVersion[i];
                    if (val.Type == fallbackType)
                        return new Version(val.Version0, val.Version1, val.Version2, val.Version3);
                }
            }
            return null;
        }

        /// <summary>
        /// Always returns null, so ConnectToDevice ends up storing 0.0 as the preloader version.
        /// </summary>
        private Version GetPreloaderVersion(Communication com)
        {
            return null;
        }

        /// <summary>
        /// Each lookup returns null when the package holds no image for this type and revision,
        /// which UpdateUiFields and SetFlashedUpdates read as nothing to offer.
        /// </summary>
        private void CheckForAvailableUpdate()
        {
            this.externalFirmwareUpdate = FwPackage.FirmwarePackage.ExternalFirmwareUpdate(this.connectedDeviceType, this.connectedDeviceRevision);
            this.updateFpgaVersion = FwPackage.FirmwarePackage.FpgaUpdateVersion(this.connectedDeviceType, this.connectedDeviceRevision);
            this.updateFirmwareVersion = FwPackage.FirmwarePackage.FirmwareUpdateVersion(this.connectedDeviceType, this.connectedDeviceRevision);
            this.updatePreloaderVersion = FwPackage.FirmwarePackage.PreloaderUpdateVersion(this.connectedDeviceType, this.connectedDeviceRevision);
        }

        /// <summary>
        /// Sets the pending state for each component: false means "write this image". For example,
        /// a device at FPGA 1.2 with package 1.3 gives updatedFpga false, while a missing package
        /// image gives true.
        /// </summary>
        private void SetFlashedUpdates()
        {
            this.updatedFpga = false;
            this.updatedFirmware = false;
            this.updatedPreloader = false;

            // In force mode any component with a package image is marked pending, even when the
            // device is already at that version.
            if (this.forceUpdateMode && this.updateFpgaVersion != null)
                this.updatedFpga = false;
            else if (this.connectedDeviceFpgaVersion != null && this.updateFpgaVersion != null)
                this.updatedFpga = this.connectedDeviceFpgaVersion >= this.updateFpgaVersion;
            else
                this.updatedFpga = true;

            if (this.forceUpdateMode && this.updateFirmwareVersion != null)
                this.updatedFirmware = false;
            else if (this.updateFirmwareVersion != null)
            {
                // A firmware version equal to or newer than the package marks it done; otherwise
                // the flag stays false from the reset above, which includes the 0.0 placeholder
                // for an unreadable version.
                if (this.connectedDeviceFirmwareVersion != null && this.connectedDeviceFirmwareVersion >= this.updateFirmwareVersion)
                    this.updatedFirmware = true;
            }
            else
                this.updatedFirmware = true;

            if (this.forceUpdateMode && this.updatePreloaderVersion != null)
                this.updatedPreloader = false;
            else
            {
                if (this.connectedDevicePreloaderVersion != null && this.updatePreloaderVersion != null)
                    this.updatedPreloader = this.connectedDevicePreloaderVersion >= this.updatePreloaderVersion;
                else
                    this.updatedPreloader = true;
            }
        }

        /// <summary>
        /// Sets isFlashing before any work so the form cannot be closed and the buttons stay locked
        /// while FlashUpdates runs on this worker task.
        /// </summary>
        private void StartFlashing()
        {
            this.isFlashing = true;
            this.FlashUpdates();
        }

        /// <summary>
        /// These three helpers marshal to the UI thread like UpdateUiFields, so worker tasks can
        /// toggle the per-row spinners.
        /// </summary>
        private void LoadingAnimationFpga(bool visible)
        {
            if (this.mainControl.InvokeRequired)
            {
                this.mainControl.Invoke(new MethodInvoker(() => this.LoadingAnimationFpga(visible)));
                return;
            }

            this.mainControl.SetFpgaLoading(visible);
        }

        private void LoadingAnimationFirmware(bool visible)
        {
            if (this.mainControl.InvokeRequired)
            {
                this.mainControl.Invoke(new MethodInvoker(() => this.LoadingAnimationFirmware(visible)));
                return;
            }

            this.mainControl.SetFirmwareLoading(visible);
        }

        private void LoadingAnimationPreloader(bool visible)
        {
            if (this.mainControl.InvokeRequired)
            {
                this.mainControl.Invoke(new MethodInvoker(() => this.LoadingAnimationPreloader(visible)));
                return;
            }

            this.mainControl.SetPreloaderLoading(visible);
        }

        /// <summary>
        /// Writes at most one image per call, in the order FPGA then firmware. Each flag is set to
        /// true before its attempt, so a failed image is not retried in the same session. After a
        /// successful write, control passes to FinishedFlashing and the reconnect loop, which calls
        /// this method again for the next pending image.
        /// </summary>
        private void FlashUpdates()
        {
            if (!this.updatedFpga)
            {
                this.updatedFpga = true;

                this.LoadingAnimationFpga(true);

                try
                {
                    var bitFileData = FwPackage.FirmwarePackage.GetFpgaUpdateBytes(this.connectedDeviceType, this.connectedDeviceRevision);
                    if (bitFileData != null)
                    {
                        this.consoleControl.WriteLine("Flashing fallback FPGA image...");

                        using (Communication com = new Communication(this.currentIpAddress, this.currentPort))
                        {
                            // On a failed download the error is recorded and the method calls
                            // itself again; since updatedFpga is already true, that call moves on
                            // to the firmware image.
                            if (!com.Download_FPGA("fpga/fallback", bitFileData))
                            {
                                this.AbortFlashingFpga(String.Format(CultureInfo.CurrentCulture, "Connection failed {0}!", com.LastResult.Message));
                                this.FlashUpdates();
                                return;
                            }

                            this.consoleControl.WriteLine("Finished Flashing the FPGA image");
                        }

                        // The unit reboots after a write; FinishedFlashing runs on the UI thread
                        // and starts waiting for it, and the return ensures nothing else is sent
                        // meanwhile.
                        this.Invoke(new MethodInvoker(this.FinishedFlashing));
                        return;
                    }
                }
                catch (Exception exception)
                {
                    this.LoadingAnimationFpga(false);
                    this.AbortFlashingFpga(exception.Message);
                }
            }

            if (!this.updatedFirmware)
            {
                this.updatedFirmware = true;

                this.LoadingAnimationFirmware(true);

                try
                {
                    var hexFileData = FwPackage.FirmwarePackage.GetFirmwareUpdateBytes(this.connectedDeviceType, this.connectedDeviceRevision);
                    if (hexFileData != null)
                    {
                        this.consoleControl.WriteLine("Flashing fallback application...");

                        using (Communication com = new Communication(this.currentIpAddress, this.currentPort))
                        {
                            // The firmware image goes to the cpu/fallback target, matching the
                            // fallback application entry read back by GetFirmwareVersion.
                            if (!com.Download("cpu/fallback", hexFileData))
                            {
                                this.AbortFlashingFirmware(String.Format(CultureInfo.CurrentCulture, "Connection failed {0}!", com.LastResult.Message));
                                this.FlashUpdates();
                                return;
                            }

                            this.consoleControl.WriteLine("Finished Flashing the fallback application");
                        }

                        this.Invoke(new MethodInvoker(this.FinishedFlashing));
                        return;
                    }
                }
                catch (Exception exception)
                {
                    this.LoadingAnimationFirmware(false);
                    this.AbortFlashingFirmware(exception.Message);
                }
            }

            // Reached when nothing more was written in this pass; it ends flashing and re-enables
            // the controls.
            this.isFlashing = false;
            this.UpdateUiFields();
        }

        /// <summary>
        /// Logs the failure and appends to errorMessage; with both components failing it reads
        /// "fpga flashing failed, firmware flashing failed".
        /// </summary>
        private void AbortFlashingFpga(string errMsg)
        {
            this.consoleControl.WriteLine("Failed at flashing the fpga image");
            this.consoleControl.WriteLine(errMsg);

            if (!String.IsNullOrEmpty(this.errorMessage))
                this.errorMessage += ", ";

            this.errorMessage += "fpga flashing failed";
            this.UpdateUiFields();
        }

        private void AbortFlashingFirmware(string errMsg)
        {
            this.consoleControl.WriteLine("Failed at flashing the firmware");
            this.consoleControl.WriteLine(errMsg);

            if (!String.IsNullOrEmpty(this.errorMessage))
                this.errorMessage += ", ";

            this.errorMessage += "firmware flashing failed";
            this.UpdateUiFields();
        }

        /// <summary>
        /// Runs on the UI thread, shows the reboot wait and starts the reconnect loop on a worker
        /// task so the form keeps repainting.
        /// </summary>
        private void FinishedFlashing()
        {
            this.consoleControl.WriteLine("Waiting for the device to reboot");
            this.labelConnectionError.Text = "Waiting for the device to reboot";

            this.ProgressbarActive(true);

            Task.Factory.StartNew(this.ReconnectDevice);
        }

        /// <summary>
        /// Polls the unit until it answers. After reconnecting, it either finishes or starts the
        /// next flashing pass, depending on the pending flags. The updated flags are not recomputed
        /// here, so each component is attempted only once per update run.
        /// </summary>
        private void ReconnectDevice()
        {
            int connectingDelay = 250;
            // 30000 / 250 gives 120 attempts, about 30 seconds of waiting plus the time each
            // connect attempt takes.
            int connectingTries = 30000 / connectingDelay;

            while (connectingTries > 0)
            {
                // ConnectToDevice sets connectingFailed on every miss, so it is cleared before
                // each attempt.
                this.connectingFailed = false;

                if (!this.ConnectToDevice(false))
                    this.consoleControl.Write(".");
                else
                {
                    this.consoleControl.WriteLine("\nReconnected to the device");

                    // All components are done, so flashing ends and the form shows the versions
                    // just read back from the unit.
                    if (this.updatedFpga && this.updatedFirmware && this.updatedPreloader)
                    {
                        this.isFlashing = false;
                        this.UpdateUiFields();
                        this.consoleControl.WriteLine(String.Empty);
                    }
                    else
                    {
                        this.UpdateUiFields();
                        this.consoleControl.WriteLine(String.Empty);
                        // Another image is still pending; the next pass runs on a new task, and
                        // isFlashing stays true.
                        Task.Factory.StartNew(this.FlashUpdates);
                    }

                    return;
                }

                --connectingTries;
                System.Threading.Thread.Sleep(connectingDelay);
            }

            this.isFlashing = false;
            // Clearing connectingFailed makes UpdateUiFields show the versions and the timeout
            // text rather than the cleared connection-error view.
            this.connectingFailed = false;
            this.consoleControl.WriteLine("Reconnect timeout");
            this.errorMessage = "Reconnect timeout";
            this.UpdateUiFields();
            this.consoleControl.WriteLine(String.Empty);
        }

        /// <summary>
        /// Validates the address and port before connecting; ToString on the parsed address passes
        /// a normalized form to the connection.
        /// </summary>
        private void buttonConnect_Click(object sender, EventArgs e)
        {
            if (!System.Net.IPAddress.TryParse(this.tbrIPAddress.Text, out System.Net.IPAddress ip))
            {
                this.labelConnectionError.Text = "Could not read ip address";
                return;
            }

            // UInt16.TryParse accepts 0 to 65535 and rejects anything else, including an empty
            // box.
            if (!UInt16.TryParse(this.ntbPort.Text, out ushort port))
            {
                this.labelConnectionError.Text = "Could not read the port";
                return;
            }

            this.ClearUiFields();
            this.buttonConnect.Enabled = false;
            // A new connection starts with no recorded flashing errors.
            this.errorMessage = null;

            this.ConnectToDeviceThread(ip.ToString(), port);
        }

        /// <summary>
        /// Locks the target to the connection the versions were read from; any unsaved edits in the
        /// address boxes are overwritten, so flashing cannot go to a different unit.
        /// </summary>
        private void buttonUpdateFirmware_Click(object sender, EventArgs e)
        {
            this.ProgressbarActive(true);

            this.tbrIPAddress.Text = this.currentIpAddress;
            this.tbrIPAddress.Enabled = false;
            this.ntbPort.Text = this.currentPort.ToString();
            this.ntbPort.Enabled = false;
            this.buttonConnect.Enabled = false;
            this.buttonUpdateFirmware.Enabled = false;
            this.errorMessage = null;
            this.labelUpdateWarning.Text = "IMPORTANT: Do not unplug the device while it is updating";

            // Flashing runs on a worker task; the click handler returns at once.
            Task.Factory.StartNew(this.StartFlashing);
        }

        /// <summary>
        /// Cancels closing while an image is being written or the unit is rebooting between passes.
        /// </summary>
        private void FirmwareUpdaterWindow_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.isFlashing)
            {
                MessageBox.Show("Cannot close the program while flashing!", "Error", MessageBoxButtons.OK);
                e.Cancel = true;
            }
        }

        private void availableUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            UpdateFilesWindow updateFilesWindow = new UpdateFilesWindow();
            updateFilesWindow.ShowDialog();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            AboutBox box = new AboutBox(this.assemblyInfo);
            box.ShowDialog();
        }
    }
}
