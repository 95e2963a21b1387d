namespace FirmwareUpdater
{
    partial class MainControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutMain;
        private System.Windows.Forms.Label labelDeviceNameCaption;
        private System.Windows.Forms.Label labelDeviceName;
        private System.Windows.Forms.Label labelDeviceTypeCaption;
        private System.Windows.Forms.Label labelDeviceType;
        private System.Windows.Forms.TableLayoutPanel tableLayoutVersions;
        private System.Windows.Forms.Label labelInstalledCaption;
        private System.Windows.Forms.Label labelAvailableCaption;
        private System.Windows.Forms.Label labelFpga;
        private System.Windows.Forms.Label labelFpgaVersion;
        private System.Windows.Forms.Label labelNewFpgaVersion;
        private System.Windows.Forms.ProgressBar progressFpga;
        private System.Windows.Forms.Label labelFirmware;
        private System.Windows.Forms.Label labelFirmwareVersion;
        private System.Windows.Forms.Label labelNewFirmwareVersion;
        private System.Windows.Forms.ProgressBar progressFirmware;
        private System.Windows.Forms.Label labelPreloader;
        private System.Windows.Forms.Label labelPreloaderVersion;
        private System.Windows.Forms.Label labelNewPreloaderVersion;
        private System.Windows.Forms.ProgressBar progressPreloader;
        private System.Windows.Forms.Label labelMessage;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutMain = new System.Windows.Forms.TableLayoutPanel();
            this.labelDeviceNameCaption = new System.Windows.Forms.Label();
            this.labelDeviceName = new System.Windows.Forms.Label();
            this.labelDeviceTypeCaption = new System.Windows.Forms.Label();
            this.labelDeviceType = new System.Windows.Forms.Label();
            this.tableLayoutVersions = new System.Windows.Forms.TableLayoutPanel();
            this.labelInstalledCaption = new System.Windows.Forms.Label();
            this.labelAvailableCaption = new System.Windows.Forms.Label();
            this.labelFpga = new System.Windows.Forms.Label();
            this.labelFpgaVersion = new System.Windows.Forms.Label();
            this.labelNewFpgaVersion = new System.Windows.Forms.Label();
            this.progressFpga = new System.Windows.Forms.ProgressBar();
            this.labelFirmware = new System.Windows.Forms.Label();
            this.labelFirmwareVersion = new System.Windows.Forms.Label();
            this.labelNewFirmwareVersion = new System.Windows.Forms.Label();
            this.progressFirmware = new System.Windows.Forms.ProgressBar();
            this.labelPreloader = new System.Windows.Forms.Label();
            this.labelPreloaderVersion = new System.Windows.Forms.Label();
            this.labelNewPreloaderVersion = new System.Windows.Forms.Label();
            this.progressPreloader = new System.Windows.Forms.ProgressBar();
            this.labelMessage = new System.Windows.Forms.Label();
            this.tableLayoutMain.SuspendLayout();
            this.tableLayoutVersions.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutMain
            // 
            this.tableLayoutMain.ColumnCount = 2;
            this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutMain.Controls.Add(this.labelDeviceNameCaption, 0, 0);
            this.tableLayoutMain.Controls.Add(this.labelDeviceName, 1, 0);
            this.tableLayoutMain.Controls.Add(this.labelDeviceTypeCaption, 0, 1);
            this.tableLayoutMain.Controls.Add(this.labelDeviceType, 1, 1);
            this.tableLayoutMain.Controls.Add(this.tableLayoutVersions, 0, 2);
            this.tableLayoutMain.SetColumnSpan(this.tableLayoutVersions, 2);
            this.tableLayoutMain.Controls.Add(this.labelMessage, 0, 3);
            this.tableLayoutMain.SetColumnSpan(this.labelMessage, 2);
            this.tableLayoutMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutMain.Name = "tableLayoutMain";
            this.tableLayoutMain.RowCount = 4;
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 36F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 112F));
            this.tableLayoutMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutMain.TabIndex = 0;
            // 
            // labelDeviceNameCaption
            // 
            this.labelDeviceNameCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDeviceNameCaption.Name = "labelDeviceNameCaption";
            this.labelDeviceNameCaption.Text = "Device:";
            this.labelDeviceNameCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDeviceName
            // 
            this.labelDeviceName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDeviceName.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelDeviceName.Name = "labelDeviceName";
            this.labelDeviceName.Text = "-";
            this.labelDeviceName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDeviceTypeCaption
            // 
            this.labelDeviceTypeCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDeviceTypeCaption.Name = "labelDeviceTypeCaption";
            this.labelDeviceTypeCaption.Text = "Type:";
            this.labelDeviceTypeCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDeviceType
            // 
            this.labelDeviceType.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelDeviceType.Name = "labelDeviceType";
            this.labelDeviceType.Text = "-";
            this.labelDeviceType.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutVersions
            // 
            this.tableLayoutVersions.ColumnCount = 4;
            this.tableLayoutVersions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 90F));
            this.tableLayoutVersions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutVersions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutVersions.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 60F));
            this.tableLayoutVersions.Controls.Add(this.labelInstalledCaption, 1, 0);
            this.tableLayoutVersions.Controls.Add(this.labelAvailableCaption, 2, 0);
            this.tableLayoutVersions.Controls.Add(this.labelFpga, 0, 1);
            this.tableLayoutVersions.Controls.Add(this.labelFpgaVersion, 1, 1);
            this.tableLayoutVersions.Controls.Add(this.labelNewFpgaVersion, 2, 1);
            this.tableLayoutVersions.Controls.Add(this.progressFpga, 3, 1);
            this.tableLayoutVersions.Controls.Add(this.labelFirmware, 0, 2);
            this.tableLayoutVersions.Controls.Add(this.labelFirmwareVersion, 1, 2);
            this.tableLayoutVersions.Controls.Add(this.labelNewFirmwareVersion, 2, 2);
            this.tableLayoutVersions.Controls.Add(this.progressFirmware, 3, 2);
            this.tableLayoutVersions.Controls.Add(this.labelPreloader, 0, 3);
            this.tableLayoutVersions.Controls.Add(this.labelPreloaderVersion, 1, 3);
            this.tableLayoutVersions.Controls.Add(this.labelNewPreloaderVersion, 2, 3);
            this.tableLayoutVersions.Controls.Add(this.progressPreloader, 3, 3);
            this.tableLayoutVersions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutVersions.Name = "tableLayoutVersions";
            this.tableLayoutVersions.RowCount = 4;
            this.tableLayoutVersions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.tableLayoutVersions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutVersions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutVersions.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 28F));
            this.tableLayoutVersions.TabIndex = 1;
            // 
            // labelInstalledCaption
            // 
            this.labelInstalledCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelInstalledCaption.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelInstalledCaption.Name = "labelInstalledCaption";
            this.labelInstalledCaption.Text = "Installed";
            this.labelInstalledCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelAvailableCaption
            // 
            this.labelAvailableCaption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelAvailableCaption.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelAvailableCaption.Name = "labelAvailableCaption";
            this.labelAvailableCaption.Text = "Available";
            this.labelAvailableCaption.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelFpga
            // 
            this.labelFpga.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFpga.Name = "labelFpga";
            this.labelFpga.Text = "FPGA:";
            this.labelFpga.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelFpgaVersion
            // 
            this.labelFpgaVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFpgaVersion.Name = "labelFpgaVersion";
            this.labelFpgaVersion.Text = "-";
            this.labelFpgaVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelNewFpgaVersion
            // 
            this.labelNewFpgaVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNewFpgaVersion.Name = "labelNewFpgaVersion";
            this.labelNewFpgaVersion.Text = "-";
            this.labelNewFpgaVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressFpga
            // 
            this.progressFpga.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressFpga.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.progressFpga.MarqueeAnimationSpeed = 30;
            this.progressFpga.Name = "progressFpga";
            this.progressFpga.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressFpga.Visible = false;
            // 
            // labelFirmware
            // 
            this.labelFirmware.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFirmware.Name = "labelFirmware";
            this.labelFirmware.Text = "Firmware:";
            this.labelFirmware.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelFirmwareVersion
            // 
            this.labelFirmwareVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelFirmwareVersion.Name = "labelFirmwareVersion";
            this.labelFirmwareVersion.Text = "-";
            this.labelFirmwareVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelNewFirmwareVersion
            // 
            this.labelNewFirmwareVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNewFirmwareVersion.Name = "labelNewFirmwareVersion";
            this.labelNewFirmwareVersion.Text = "-";
            this.labelNewFirmwareVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressFirmware
            // 
            this.progressFirmware.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressFirmware.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.progressFirmware.MarqueeAnimationSpeed = 30;
            this.progressFirmware.Name = "progressFirmware";
            this.progressFirmware.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressFirmware.Visible = false;
            // 
            // labelPreloader
            // 
            this.labelPreloader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPreloader.Name = "labelPreloader";
            this.labelPreloader.Text = "Preloader:";
            this.labelPreloader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelPreloaderVersion
            // 
            this.labelPreloaderVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelPreloaderVersion.Name = "labelPreloaderVersion";
            this.labelPreloaderVersion.Text = "-";
            this.labelPreloaderVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelNewPreloaderVersion
            // 
            this.labelNewPreloaderVersion.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNewPreloaderVersion.Name = "labelNewPreloaderVersion";
            this.labelNewPreloaderVersion.Text = "-";
            this.labelNewPreloaderVersion.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressPreloader
            // 
            this.progressPreloader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressPreloader.Margin = new System.Windows.Forms.Padding(3, 8, 3, 8);
            this.progressPreloader.MarqueeAnimationSpeed = 30;
            this.progressPreloader.Name = "progressPreloader";
            this.progressPreloader.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressPreloader.Visible = false;
            // 
            // labelMessage
            // 
            this.labelMessage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelMessage.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Text = "";
            this.labelMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // MainControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutMain);
            this.Name = "MainControl";
            this.Size = new System.Drawing.Size(417, 213);
            this.tableLayoutVersions.ResumeLayout(false);
            this.tableLayoutMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
