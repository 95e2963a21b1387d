using BrightIdeasSoftware;
using System.ComponentModel;
using System.Windows.Forms;

namespace FirmwareUpdater
{
    partial class UpdateFilesWindow
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UpdateFilesWindow));
            panel1 = new Panel();
            objectListView = new ObjectListView();
            olvColumn1 = new OLVColumn();
            olvColumn2 = new OLVColumn();
            olvColumn3 = new OLVColumn();
            olvColumn4 = new OLVColumn();
            olvColumn5 = new OLVColumn();
            olvColumn6 = new OLVColumn();
            panel1.SuspendLayout();
            ((ISupportInitialize)objectListView).BeginInit();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Controls.Add(objectListView);
            panel1.Dock = DockStyle.Fill;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(587, 508);
            panel1.TabIndex = 1;
            // 
            // objectListView
            // 
            objectListView.AllColumns.Add(olvColumn1);
            objectListView.AllColumns.Add(olvColumn2);
            objectListView.AllColumns.Add(olvColumn3);
            objectListView.AllColumns.Add(olvColumn4);
            objectListView.AllColumns.Add(olvColumn6);
            objectListView.AllColumns.Add(olvColumn5);
            objectListView.Columns.AddRange(new ColumnHeader[] { olvColumn1, olvColumn2, olvColumn3, olvColumn4, olvColumn6, olvColumn5 });
            objectListView.Dock = DockStyle.Fill;
            objectListView.HideSelection = false;
            objectListView.Location = new System.Drawing.Point(0, 0);
            objectListView.Name = "objectListView";
            objectListView.Size = new System.Drawing.Size(587, 508);
            objectListView.TabIndex = 1;
            objectListView.UseCompatibleStateImageBehavior = false;
            objectListView.View = View.Details;
            // 
            // olvColumn1
            // 
            olvColumn1.AspectName = "DeviceType";
            olvColumn1.Text = "Device Type";
            olvColumn1.Width = 126;
            // 
            // olvColumn2
            // 
            olvColumn2.AspectName = "DeviceRevision";
            olvColumn2.Text = "Revision";
            olvColumn2.Width = 53;
            // 
            // olvColumn3
            // 
            olvColumn3.AspectName = "FpgaVersion";
            olvColumn3.Text = "FPGA Version";
            olvColumn3.Width = 80;
            // 
            // olvColumn4
            // 
            olvColumn4.AspectName = "FirmwareVersion";
            olvColumn4.Text = "Firmware Version";
            olvColumn4.Width = 95;
            // 
            // olvColumn5
            // 
            olvColumn5.AspectName = "PreloaderVersion";
            olvColumn5.Text = "Preloader Version";
            olvColumn5.Width = 97;
            // 
            // olvColumn6
            // 
            olvColumn6.AspectName = "ExternalFirmwareVersion";
            olvColumn6.Text = "ExternalFirmwareVersion";
            olvColumn6.Width = 128;
            // 
            // UpdateFilesWindow
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(587, 508);
            Controls.Add(panel1);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            MinimumSize = new System.Drawing.Size(275, 250);
            Name = "UpdateFilesWindow";
            Text = "Available Updates";
            panel1.ResumeLayout(false);
            ((ISupportInitialize)objectListView).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private Panel panel1;
        private BrightIdeasSoftware.ObjectListView objectListView;
        private OLVColumn olvColumn1;
        private OLVColumn olvColumn2;
        private OLVColumn olvColumn3;
        private OLVColumn olvColumn4;
        private OLVColumn olvColumn5;
        private OLVColumn olvColumn6;
    }
}
