/*
 * Lets the user view and change the board's location monitor settings through a fixed-size dialog.
 * On load, the address-mode list is filled and the LMC register is read, and its bit fields are
 * spread across the combo box and three pairs of 0/1 radio buttons. Apply parses the hex address
 * text into m_address and passes it to SetLocationMonitor, along with the selected mode and the
 * three "1" flags. Read and apply failures are shown through Globals.ShowException. The last-error
 * panel then reflects the library's last error, and the owner is notified through
 * UpdateStatusBarRequest.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ObsaTo;
using ObsaTo.Exception;
using ObsaTo.Types;

namespace VelteNia
{
    /// <summary>
    /// Dialog that reads and sets the board's location monitor; every library call ends by
    /// refreshing the last-error panel and raising UpdateStatusBarRequest.
    /// </summary>
    public class LocationMonitorSettingsForm : Form, ICommons
    {
        #region Fields

        private StatusBar m_statusBar;
        private StatusBarPanel statusBarPanel1;
        private StatusBarPanel m_last_error_statusBarPanel;
        private Panel panel1;
        private Button m_close_button;
        private System.ComponentModel.Container components = null;
        private Panel panel2;
        /// <summary>
        /// Holds the last address parsed by IsAddressValid; a failed parse leaves the previous
        /// value in place.
        /// </summary>
        private uint m_address;
        private Label label4;
        private TextBox m_address_textBox;
        private Label label2;
        private Button m_apply_button;
        private ComboBox m_address_mode_comboBox;
        private GroupBox groupBox2;
        private RadioButton m_write_1_radioButton;
        private RadioButton m_write_0_radioButton;
        private GroupBox groupBox1;
        private RadioButton m_lword_1_radioButton;
        private RadioButton m_lword_0_radioButton;
        private GroupBox groupBox3;
        private RadioButton m_iack_1_radioButton;
        private RadioButton m_iack_0_radioButton;

        /// <summary>
        /// Indexes into m_statusBar.Panels, so the values must follow the AddRange order in
        /// InitializeComponent: statusBarPanel1 at 0 and the last-error panel at 1.
        /// </summary>
        private enum StsPanels
        {
            STATUS = 0,
            LAST_ERROR = 1
        }

        #endregion

        /// <summary>
        /// InitializeComponent hooks up the Load and Apply handlers; the address-mode list stays
        /// empty until Load runs.
        /// </summary>
        public LocationMonitorSettingsForm()
        {
            InitializeComponent();
        }

        private void UpdateStatusBarLastError()
        {
            // The OK icon is shown only when the last library call returned cvSuccess, the ERROR icon
            // for any error.
            m_statusBar.Panels[(int)StsPanels.LAST_ERROR].Icon = (
                (Globals.LibWrapper.LastError == CVErrorCodes.cvSuccess)
                ? Globals.StsIcons[(int)Globals.StsIconsEnum.OK]
                : Globals.StsIcons[(int)Globals.StsIconsEnum.ERROR]);

            // The text comes from the same library state as the icon, so both describe the most
            // recent call made through Globals.LibWrapper.
            m_statusBar.Panels[(int)StsPanels.LAST_ERROR].Text = Globals.LibWrapper.LastErrorString;
            // The LAST_ERROR request lets listeners outside the dialog refresh their own
            // last-error display.
            OnUpdateStatusBarRequest(new UpdateStatusRequestEventArgs(UpdateStatusRequestEventArgs.RequestType.LAST_ERROR));

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer's components container is released here; the library wrapper in
            // Globals is not touched.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(LocationMonitorSettingsForm));
            this.m_statusBar = new System.Windows.Forms.StatusBar();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.m_last_error_statusBarPanel = new System.Windows.Forms.StatusBarPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_close_button = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.m_iack_1_radioButton = new System.Windows.Forms.RadioButton();
            this.m_iack_0_radioButton = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_lword_1_radioButton = new System.Windows.Forms.RadioButton();
            this.m_lword_0_radioButton = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_write_1_radioButton = new System.Windows.Forms.RadioButton();
            this.m_write_0_radioButton = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.m_address_textBox = new System.Windows.Forms.TextBox();
            this.m_address_mode_comboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_apply_button = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_last_error_statusBarPanel)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_statusBar
            // 
            this.m_statusBar.Location = new System.Drawing.Point(0, 170);
            this.m_statusBar.Name = "m_statusBar";
            this.m_statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel1,
            this.m_last_error_statusBarPanel});
            this.m_statusBar.ShowPanels = true;
            this.m_statusBar.Size = new System.Drawing.Size(434, 22);
            this.m_statusBar.SizingGrip = false;
            this.m_statusBar.TabIndex = 1;
            // 
            // statusBarPanel1
            // 
            this.statusBarPanel1.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.statusBarPanel1.Text = "Status";
            this.statusBarPanel1.Width = 60;
            // 
            // m_last_error_statusBarPanel
            // 
            this.m_last_error_statusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.m_last_error_statusBarPanel.Icon = ((System.Drawing.Icon)(resources.GetObject("m_last_error_statusBarPanel.Icon")));
            this.m_last_error_statusBarPanel.Width = 374;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.m_close_button);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(346, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(88, 170);
            this.panel1.TabIndex = 2;
            // 
            // m_close_button
            // 
            this.m_close_button.BackColor = System.Drawing.Color.LightGray;
            this.m_close_button.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_close_button.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.m_close_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_close_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_close_button.Location = new System.Drawing.Point(8, 16);
            this.m_close_button.Name = "m_close_button";
            this.m_close_button.TabIndex = 0;
            this.m_close_button.Text = "Close";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.AliceBlue;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.groupBox3);
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.m_address_textBox);
            this.panel2.Controls.Add(this.m_address_mode_comboBox);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.m_apply_button);
            this.panel2.Location = new System.Drawing.Point(8, 8);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(328, 152);
            this.panel2.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.m_iack_1_radioButton);
            this.groupBox3.Controls.Add(this.m_iack_0_radioButton);
            this.groupBox3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox3.Location = new System.Drawing.Point(216, 64);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(96, 48);
            this.groupBox3.TabIndex = 6;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Iack";
            // 
            // m_iack_1_radioButton
            // 
            this.m_iack_1_radioButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_iack_1_radioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_iack_1_radioButton.Location = new System.Drawing.Point(56, 24);
            this.m_iack_1_radioButton.Name = "m_iack_1_radioButton";
            this.m_iack_1_radioButton.Size = new System.Drawing.Size(32, 16);
            this.m_iack_1_radioButton.TabIndex = 1;
            this.m_iack_1_radioButton.Text = "1";
            // 
            // m_iack_0_radioButton
            // 
            this.m_iack_0_radioButton.Checked = true;
            this.m_iack_0_radioButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_iack_0_radioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_iack_0_radioButton.Location = new System.Drawing.Point(8, 24);
            this.m_iack_0_radioButton.Name = "m_iack_0_radioButton";
            this.m_iack_0_radioButton.Size = new System.Drawing.Size(40, 16);
            this.m_iack_0_radioButton.TabIndex = 0;
            this.m_iack_0_radioButton.TabStop = true;
            this.m_iack_0_radioButton.Text = "0";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_lword_1_radioButton);
            this.groupBox1.Controls.Add(this.m_lword_0_radioButton);
            this.groupBox1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(112, 64);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(96, 48);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Lword";
            // 
            // m_lword_1_radioButton
            // 
            this.m_lword_1_radioButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_lword_1_radioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_lword_1_radioButton.Location = new System.Drawing.Point(56, 24);
            this.m_lword_1_radioButton.Name = "m_lword_1_radioButton";
            this.m_lword_1_radioButton.Size = new System.Drawing.Size(32, 16);
            this.m_lword_1_radioButton.TabIndex = 1;
            this.m_lword_1_radioButton.Text = "1";
            // 
            // m_lword_0_radioButton
            // 
            this.m_lword_0_radioButton.Checked = true;
            this.m_lword_0_radioButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_lword_0_radioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_lword_0_radioButton.Location = new System.Drawing.Point(8, 24);
            this.m_lword_0_radioButton.Name = "m_lword_0_radioButton";
            this.m_lword_0_radioButton.Size = new System.Drawing.Size(40, 16);
            this.m_lword_0_radioButton.TabIndex = 0;
            this.m_lword_0_radioButton.TabStop = true;
            this.m_lword_0_radioButton.Text = "0";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.m_write_1_radioButton);
            this.groupBox2.Controls.Add(this.m_write_0_radioButton);
            this.groupBox2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(8, 64);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(96, 48);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Write";
            // 
            // m_write_1_radioButton
            // 
            this.m_write_1_radioButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_write_1_radioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_write_1_radioButton.Location = new System.Drawing.Point(56, 24);
            this.m_write_1_radioButton.Name = "m_write_1_radioButton";
            this.m_write_1_radioButton.Size = new System.Drawing.Size(32, 16);
            this.m_write_1_radioButton.TabIndex = 1;
            this.m_write_1_radioButton.Text = "1";
            // 
            // m_write_0_radioButton
            // 
            this.m_write_0_radioButton.Checked = true;
            this.m_write_0_radioButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_write_0_radioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_write_0_radioButton.Location = new System.Drawing.Point(8, 24);
            this.m_write_0_radioButton.Name = "m_write_0_radioButton";
            this.m_write_0_radioButton.Size = new System.Drawing.Size(40, 16);
            this.m_write_0_radioButton.TabIndex = 0;
            this.m_write_0_radioButton.TabStop = true;
            this.m_write_0_radioButton.Text = "0";
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(8, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 23);
            this.label4.TabIndex = 0;
            this.label4.Text = "Address (Hex):";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_address_textBox
            // 
            this.m_address_textBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_address_textBox.Location = new System.Drawing.Point(8, 32);
            this.m_address_textBox.Name = "m_address_textBox";
            this.m_address_textBox.Size = new System.Drawing.Size(120, 21);
            this.m_address_textBox.TabIndex = 1;
            this.m_address_textBox.Text = "";
            // 
            // m_address_mode_comboBox
            // 
            this.m_address_mode_comboBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_address_mode_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_address_mode_comboBox.Location = new System.Drawing.Point(192, 32);
            this.m_address_mode_comboBox.Name = "m_address_mode_comboBox";
            this.m_address_mode_comboBox.Size = new System.Drawing.Size(120, 21);
            this.m_address_mode_comboBox.TabIndex = 3;
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(192, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "Address mode:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_apply_button
            // 
            this.m_apply_button.BackColor = System.Drawing.Color.LightGray;
            this.m_apply_button.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_apply_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_apply_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_apply_button.Location = new System.Drawing.Point(232, 120);
            this.m_apply_button.Name = "m_apply_button";
            this.m_apply_button.TabIndex = 7;
            this.m_apply_button.Text = "Apply";
            this.m_apply_button.Click += new System.EventHandler(this.m_apply_button_Click);
            // 
            // LocationMonitorSettingsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(434, 192);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_statusBar);
            this.Font = new System.Drawing.Font("Verdana", 8.25F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LocationMonitorSettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "I/O settings- Location monitor";
            this.Load += new System.EventHandler(this.LocationMonitorSettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_last_error_statusBarPanel)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public event UpdateStatusRequestEventHandler UpdateStatusBarRequest;

        protected virtual void OnUpdateStatusBarRequest(UpdateStatusRequestEventArgs e)
        {
            // With no subscribers the event is null and the request is dropped silently.
            if (UpdateStatusBarRequest != null)
            {
                UpdateStatusBarRequest(this, e);
            }
        }

        private void LocationMonitorSettingsForm_Load(object sender, EventArgs e)
        {
            m_address_mode_comboBox.Items.Add(CVAddressModifier.cvA16_U);      // 0x29
            m_address_mode_comboBox.Items.Add(CVAddressModifier.cvA24_U_DATA); // 0x39
            m_address_mode_comboBox.Items.Add(CVAddressModifier.cvA32_U_DATA); // 0x9
            // A32 is selected before the board is read, so it stays the choice if the read throws.
            m_address_mode_comboBox.SelectedItem = CVAddressModifier.cvA32_U_DATA;

            try
            {
                UpdateFromBoard();
            }
            catch (ObsaTo.Exception.ObsaToDotNetWrapperException cvee)
            {
                Globals.ShowException(cvee);
            }
            catch (Exception ex)
            {
                Globals.ShowException(ex);
            }
            finally
            {
                // Runs on success and failure alike, so the panel always shows the outcome of the
                // read.
                UpdateStatusBarLastError();
            }

        }

        /// <summary>
        /// Reads one register and updates the controls from it; nothing is caught here, so a
        /// failing read propagates to the Load handler, which reports it.
        /// </summary>
        private void UpdateFromBoard()
        {

            uint data = 0;
            // The LMC register keeps the address modifier in bits 0-5, the write flag in bit 6,
            // the long-word flag in bit 7 and the iack flag in bit 8.
            Globals.LibWrapper.ReadRegister(CVRegisters.cvLMC, ref data);

            // The masked value is cast to the enum so it can match the boxed items added in Load.
            m_address_mode_comboBox.SelectedItem = (CVAddressModifier)(data & 0x3F);

            // Example: data 0x149 has bit 6 (0x40) and bit 8 (0x100) set but not bit 7 (0x80), so
            // write and iack show 1, lword shows 0, and the mode becomes 0x149 & 0x3F = 0x09.
            m_write_1_radioButton.Checked = !((data & 0x40) == 0);
            // Both radio buttons of each pair are set, so the pair follows the register in either
            // direction.
            m_write_0_radioButton.Checked = !m_write_1_radioButton.Checked;

            m_lword_1_radioButton.Checked = !((data & 0x80) == 0);
            m_lword_0_radioButton.Checked = !m_lword_1_radioButton.Checked;

            m_iack_1_radioButton.Checked = !((data & 0x100) == 0);
            m_iack_0_radioButton.Checked = !m_iack_1_radioButton.Checked;

        }

        /// <summary>
        /// An invalid address returns before the try block, so in that case neither the library nor
        /// the status bar is touched.
        /// </summary>
        private void m_apply_button_Click(object sender, EventArgs e)
        {
            // This check also stores the parsed address in m_address, which the call below reads,
            // so it must run first.
            if (!IsAddressValid)
            {
                MessageBox.Show(this, "Please insert a valid address !", ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                m_address_textBox.Focus();
                return;
            }

            try
            {
                // Each flag is true exactly when the "1" button of its pair is checked; the mode
                // is unboxed from whichever combo box item Load, UpdateFromBoard or the user last
                // selected.
                Globals.LibWrapper.SetLocationMonitor(m_address, (CVAddressModifier)m_address_mode_comboBox.SelectedItem,
                    m_write_1_radioButton.Checked, m_lword_1_radioButton.Checked, m_iack_1_radioButton.Checked);
            }
            catch (ObsaTo.Exception.ObsaToDotNetWrapperException cvee)
            {
                Globals.ShowException(cvee);
            }
            catch (Exception ex)
            {
                Globals.ShowException(ex);
            }
            finally
            {
                UpdateStatusBarLastError();
            }

        }

        /// <summary>
        /// Getter with a side effect: each read re-parses the text box and, on success, overwrites
        /// m_address.
        /// </summary>
        private bool IsAddressValid
        {
            get
            {
                try
                {
                    // Base 16, e.g. "1A00" gives 0x1A00 (6656); empty text, non-hex characters or
                    // more than 8 digits throw and make this false.
                    m_address = Convert.ToUInt32(m_address_textBox.Text.Trim(), 16);
                    return true;
                }
                catch
                {
                    // Any exception from the parse ends here, before the assignment to m_address
                    // has happened.
                    return false;
                }
            }
        }

    }
}
