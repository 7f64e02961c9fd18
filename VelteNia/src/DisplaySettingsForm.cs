/*
 * Reads one snapshot of bus signals from the board through Globals.LibWrapper.ReadDisplay and
 * shows it: address and data as eight hex digits, and each signal or bit as an LED image on a
 * label. Both the Load event and the Refresh button run UpdateFromBoard inside the same
 * try/catch/finally. Any exception goes to Globals.ShowException, and UpdateStatusBarLastError
 * then copies the wrapper's LastError and LastErrorString into the status bar. After that,
 * UpdateStatusBarLastError raises UpdateStatusBarRequest so the owner can mirror the error. The
 * LedImages and StsPanels enums are cast directly to image and panel indices, so their order is
 * tied to the image stream and to the status bar layout.
 */
#region

using System;
using System.Windows.Forms;
using ObsaTo;
using ObsaTo.Exception;
using ObsaTo.Types;

#endregion

namespace VelteNia
{
    /// <summary>
    ///   Summary description for DisplaySettingsForm.
    /// </summary>
    public class DisplaySettingsForm : Form, ICommons
    {
        /// <summary>
        /// Holds two panels added in StsPanels order; only the panel at LAST_ERROR is rewritten at
        /// run time.
        /// </summary>
        private System.Windows.Forms.StatusBar m_statusBar;
        private System.Windows.Forms.StatusBarPanel statusBarPanel1;
        /// <summary>
        /// Its icon and text are replaced after every read attempt. Spring autosize lets it take
        /// whatever width statusBarPanel1's fixed 60 pixels leave.
        /// </summary>
        private System.Windows.Forms.StatusBarPanel m_last_error_statusBarPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button m_close_button;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button m_refresh_button;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Filled by UpdateFromBoard with the address as eight upper-case hex digits; it stays
        /// empty until the first read succeeds.
        /// </summary>
        private System.Windows.Forms.Label m_address_label;
        private System.Windows.Forms.Label m_data_label;
        /// <summary>
        /// Parent of all 24 LED labels: AM0 to AM5, DS0, DS1, AS, IAC, WRITE, LWRD, BERR, DTK,
        /// SREG, BGNT, BREG and IRQ1 to IRQ7.
        /// </summary>
        private System.Windows.Forms.Panel m_IRQ_panel;
        /// <summary>
        /// Four 14x14 images indexed by LedImages. Every LED label shares it, and it is created
        /// inside components so Dispose releases it.
        /// </summary>
        private System.Windows.Forms.ImageList m_led_imageList;
        private System.Windows.Forms.Label m_AM0_label;
        private System.Windows.Forms.Label m_AM1_label;
        private System.Windows.Forms.Label m_AM2_label;
        private System.Windows.Forms.Label m_AM3_label;
        private System.Windows.Forms.Label m_AM4_label;
        private System.Windows.Forms.Label m_AM5_label;
        private System.Windows.Forms.Label m_DS0_label;
        private System.Windows.Forms.Label m_DS1_label;
        private System.Windows.Forms.Label m_AS_label;
        private System.Windows.Forms.Label m_IAC_label;
        private System.Windows.Forms.Label m_WRITE_label;
        private System.Windows.Forms.Label m_LWRD_label;
        private System.Windows.Forms.Label m_BERR_label;
        private System.Windows.Forms.Label m_DTK_label;
        private System.Windows.Forms.Label m_SREG_label;
        private System.Windows.Forms.Label m_BGNT_label;
        private System.Windows.Forms.Label m_BREG_label;
        private System.Windows.Forms.Label m_IRQ7_label;
        private System.Windows.Forms.Label m_IRQ6_label;
        private System.Windows.Forms.Label m_IRQ5_label;
        private System.Windows.Forms.Label m_IRQ4_label;
        private System.Windows.Forms.Label m_IRQ3_label;
        private System.Windows.Forms.Label m_IRQ2_label;
        private System.Windows.Forms.Label m_IRQ1_label;
        /// <summary>
        /// Container passed to the image list's constructor; Dispose releases it only when
        /// disposing is true.
        /// </summary>
        private System.ComponentModel.IContainer components;

        #region Event Handling

        /// <summary>
        /// Raised after each board read so listeners can show the last driver error.
        /// </summary>
        public event UpdateStatusRequestEventHandler UpdateStatusBarRequest;

        /// <summary>
        /// Called only from UpdateStatusBarLastError, after the panel icon and text are set, so a
        /// handler reading the wrapper's last error sees the value this form shows. Derived classes
        /// can override it to change or suppress the notification.
        /// </summary>
        protected virtual void
            OnUpdateStatusBarRequest(UpdateStatusRequestEventArgs e)
        {
            // The event is raised only when something is subscribed; with no handlers the request
            // is dropped.
            if (UpdateStatusBarRequest != null)
                UpdateStatusBarRequest(this, e);
        }

        #endregion

        #region Enumerations

        /// <summary>
        /// Order must match the order the panels are added to m_statusBar: statusBarPanel1 at index
        /// 0 and m_last_error_statusBarPanel at index 1.
        /// </summary>
        private enum StsPanels
        {
            /// <summary>
            /// Its panel keeps the fixed text "Status", and nothing in this form writes to it.
            /// </summary>
            STATUS,
            LAST_ERROR
        } ;

        /// <summary>
        /// Order must match the images in m_led_imageList's resource stream, because values are
        /// cast straight to ImageIndex. The designer's starting indices 1 and 3 are GreenOff and
        /// RedOff, so every LED opens dark.
        /// </summary>
        private enum LedImages
        {
            /// <summary>
            /// Members take the implicit values 0 to 3. Inserting or reordering a member shifts
            /// every later index away from the matching image.
            /// </summary>
            GreenOn,
            GreenOff,
            RedOn,
            RedOff
        } ;

        #endregion

        public DisplaySettingsForm()
        {
            // Creates every control and subscribes the Load and Click handlers. No board read
            // happens here; the first one runs when the form loads.
            InitializeComponent();
        }

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // When disposing is false, managed components are left alone and only the base class
            // cleanup runs.
            if (disposing && components != null)
            {
                // components owns m_led_imageList, which was created with it as container, so this
                // also disposes the LED images.
                components.Dispose();
            }
            // Form.Dispose also disposes the child controls and releases the window handle.
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds all controls between SuspendLayout/ResumeLayout and BeginInit/EndInit so layout
        /// runs once at the end. It loads the icons and the LED image stream from resources keyed
        /// by this type. It wires only m_refresh_button.Click and Load. The Close button has no
        /// handler: its DialogResult of OK closes a modal form and returns OK. LED labels start at
        /// ImageIndex 1 (GreenOff) or 3 (RedOff), matching the green or red colour that
        /// UpdateFromBoard uses for each.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources =
                new System.Resources.ResourceManager(typeof(DisplaySettingsForm));
            this.m_statusBar = new System.Windows.Forms.StatusBar();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.m_last_error_statusBarPanel = new System.Windows.Forms.StatusBarPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_close_button = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.m_data_label = new System.Windows.Forms.Label();
            this.m_address_label = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_refresh_button = new System.Windows.Forms.Button();
            this.m_IRQ_panel = new System.Windows.Forms.Panel();
            this.m_BERR_label = new System.Windows.Forms.Label();
            this.m_led_imageList = new System.Windows.Forms.ImageList(this.components);
            this.m_DTK_label = new System.Windows.Forms.Label();
            this.m_SREG_label = new System.Windows.Forms.Label();
            this.m_BGNT_label = new System.Windows.Forms.Label();
            this.m_BREG_label = new System.Windows.Forms.Label();
            this.m_IRQ7_label = new System.Windows.Forms.Label();
            this.m_IRQ6_label = new System.Windows.Forms.Label();
            this.m_IRQ5_label = new System.Windows.Forms.Label();
            this.m_IRQ4_label = new System.Windows.Forms.Label();
            this.m_IRQ3_label = new System.Windows.Forms.Label();
            this.m_IRQ2_label = new System.Windows.Forms.Label();
            this.m_IRQ1_label = new System.Windows.Forms.Label();
            this.m_LWRD_label = new System.Windows.Forms.Label();
            this.m_WRITE_label = new System.Windows.Forms.Label();
            this.m_IAC_label = new System.Windows.Forms.Label();
            this.m_AS_label = new System.Windows.Forms.Label();
            this.m_DS1_label = new System.Windows.Forms.Label();
            this.m_DS0_label = new System.Windows.Forms.Label();
            this.m_AM5_label = new System.Windows.Forms.Label();
            this.m_AM4_label = new System.Windows.Forms.Label();
            this.m_AM3_label = new System.Windows.Forms.Label();
            this.m_AM2_label = new System.Windows.Forms.Label();
            this.m_AM1_label = new System.Windows.Forms.Label();
            this.m_AM0_label = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_last_error_statusBarPanel)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.m_IRQ_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_statusBar
            // 
            this.m_statusBar.Location = new System.Drawing.Point(0, 226);
            this.m_statusBar.Name = "m_statusBar";
            this.m_statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                this.statusBarPanel1,
                this.m_last_error_statusBarPanel});
            this.m_statusBar.ShowPanels = true;
            this.m_statusBar.Size = new System.Drawing.Size(410, 22);
            this.m_statusBar.SizingGrip = false;
            this.m_statusBar.TabIndex = 2;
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
            this.m_last_error_statusBarPanel.Width = 350;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.m_close_button);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(322, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(88, 226);
            this.panel1.TabIndex = 3;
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
            this.panel2.Controls.Add(this.m_data_label);
            this.panel2.Controls.Add(this.m_address_label);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.m_refresh_button);
            this.panel2.Location = new System.Drawing.Point(8, 8);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(136, 208);
            this.panel2.TabIndex = 0;
            // 
            // m_data_label
            // 
            this.m_data_label.BackColor = System.Drawing.Color.White;
            this.m_data_label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_data_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_data_label.Location = new System.Drawing.Point(7, 104);
            this.m_data_label.Name = "m_data_label";
            this.m_data_label.Size = new System.Drawing.Size(120, 21);
            this.m_data_label.TabIndex = 3;
            this.m_data_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_address_label
            // 
            this.m_address_label.BackColor = System.Drawing.Color.White;
            this.m_address_label.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_address_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_address_label.Location = new System.Drawing.Point(7, 32);
            this.m_address_label.Name = "m_address_label";
            this.m_address_label.Size = new System.Drawing.Size(120, 21);
            this.m_address_label.TabIndex = 1;
            this.m_address_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 80);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "Data (Hex):";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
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
            // m_refresh_button
            // 
            this.m_refresh_button.BackColor = System.Drawing.Color.LightGray;
            this.m_refresh_button.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_refresh_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_refresh_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_refresh_button.Location = new System.Drawing.Point(32, 176);
            this.m_refresh_button.Name = "m_refresh_button";
            this.m_refresh_button.TabIndex = 4;
            this.m_refresh_button.Text = "Refresh";
            this.m_refresh_button.Click += new System.EventHandler(this.m_refresh_button_Click);
            // 
            // m_IRQ_panel
            // 
            this.m_IRQ_panel.BackColor = System.Drawing.Color.Beige;
            this.m_IRQ_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_IRQ_panel.Controls.Add(this.m_BERR_label);
            this.m_IRQ_panel.Controls.Add(this.m_DTK_label);
            this.m_IRQ_panel.Controls.Add(this.m_SREG_label);
            this.m_IRQ_panel.Controls.Add(this.m_BGNT_label);
            this.m_IRQ_panel.Controls.Add(this.m_BREG_label);
            this.m_IRQ_panel.Controls.Add(this.m_IRQ7_label);
            this.m_IRQ_panel.Controls.Add(this.m_IRQ6_label);
            this.m_IRQ_panel.Controls.Add(this.m_IRQ5_label);
            this.m_IRQ_panel.Controls.Add(this.m_IRQ4_label);
            this.m_IRQ_panel.Controls.Add(this.m_IRQ3_label);
            this.m_IRQ_panel.Controls.Add(this.m_IRQ2_label);
            this.m_IRQ_panel.Controls.Add(this.m_IRQ1_label);
            this.m_IRQ_panel.Controls.Add(this.m_LWRD_label);
            this.m_IRQ_panel.Controls.Add(this.m_WRITE_label);
            this.m_IRQ_panel.Controls.Add(this.m_IAC_label);
            this.m_IRQ_panel.Controls.Add(this.m_AS_label);
            this.m_IRQ_panel.Controls.Add(this.m_DS1_label);
            this.m_IRQ_panel.Controls.Add(this.m_DS0_label);
            this.m_IRQ_panel.Controls.Add(this.m_AM5_label);
            this.m_IRQ_panel.Controls.Add(this.m_AM4_label);
            this.m_IRQ_panel.Controls.Add(this.m_AM3_label);
            this.m_IRQ_panel.Controls.Add(this.m_AM2_label);
            this.m_IRQ_panel.Controls.Add(this.m_AM1_label);
            this.m_IRQ_panel.Controls.Add(this.m_AM0_label);
            this.m_IRQ_panel.Location = new System.Drawing.Point(152, 8);
            this.m_IRQ_panel.Name = "m_IRQ_panel";
            this.m_IRQ_panel.Size = new System.Drawing.Size(160, 208);
            this.m_IRQ_panel.TabIndex = 1;
            // 
            // m_BERR_label
            // 
            this.m_BERR_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_BERR_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_BERR_label.ImageIndex = 3;
            this.m_BERR_label.ImageList = this.m_led_imageList;
            this.m_BERR_label.Location = new System.Drawing.Point(88, 183);
            this.m_BERR_label.Name = "m_BERR_label";
            this.m_BERR_label.Size = new System.Drawing.Size(64, 16);
            this.m_BERR_label.TabIndex = 23;
            this.m_BERR_label.Text = "BERR";
            this.m_BERR_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_led_imageList
            // 
            this.m_led_imageList.ImageSize = new System.Drawing.Size(14, 14);
            this.m_led_imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("m_led_imageList.ImageStream")));
            this.m_led_imageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // m_DTK_label
            // 
            this.m_DTK_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_DTK_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_DTK_label.ImageIndex = 1;
            this.m_DTK_label.ImageList = this.m_led_imageList;
            this.m_DTK_label.Location = new System.Drawing.Point(88, 167);
            this.m_DTK_label.Name = "m_DTK_label";
            this.m_DTK_label.Size = new System.Drawing.Size(64, 16);
            this.m_DTK_label.TabIndex = 22;
            this.m_DTK_label.Text = "DTK";
            this.m_DTK_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_SREG_label
            // 
            this.m_SREG_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_SREG_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_SREG_label.ImageIndex = 1;
            this.m_SREG_label.ImageList = this.m_led_imageList;
            this.m_SREG_label.Location = new System.Drawing.Point(88, 151);
            this.m_SREG_label.Name = "m_SREG_label";
            this.m_SREG_label.Size = new System.Drawing.Size(64, 16);
            this.m_SREG_label.TabIndex = 21;
            this.m_SREG_label.Text = "SREG";
            this.m_SREG_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_BGNT_label
            // 
            this.m_BGNT_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_BGNT_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_BGNT_label.ImageIndex = 1;
            this.m_BGNT_label.ImageList = this.m_led_imageList;
            this.m_BGNT_label.Location = new System.Drawing.Point(88, 135);
            this.m_BGNT_label.Name = "m_BGNT_label";
            this.m_BGNT_label.Size = new System.Drawing.Size(64, 16);
            this.m_BGNT_label.TabIndex = 20;
            this.m_BGNT_label.Text = "BGNT";
            this.m_BGNT_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_BREG_label
            // 
            this.m_BREG_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_BREG_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_BREG_label.ImageIndex = 1;
            this.m_BREG_label.ImageList = this.m_led_imageList;
            this.m_BREG_label.Location = new System.Drawing.Point(88, 119);
            this.m_BREG_label.Name = "m_BREG_label";
            this.m_BREG_label.Size = new System.Drawing.Size(64, 16);
            this.m_BREG_label.TabIndex = 19;
            this.m_BREG_label.Text = "BREG";
            this.m_BREG_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_IRQ7_label
            // 
            this.m_IRQ7_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_IRQ7_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_IRQ7_label.ImageIndex = 3;
            this.m_IRQ7_label.ImageList = this.m_led_imageList;
            this.m_IRQ7_label.Location = new System.Drawing.Point(88, 103);
            this.m_IRQ7_label.Name = "m_IRQ7_label";
            this.m_IRQ7_label.Size = new System.Drawing.Size(64, 16);
            this.m_IRQ7_label.TabIndex = 18;
            this.m_IRQ7_label.Text = "IRQ7";
            this.m_IRQ7_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_IRQ6_label
            // 
            this.m_IRQ6_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_IRQ6_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_IRQ6_label.ImageIndex = 3;
            this.m_IRQ6_label.ImageList = this.m_led_imageList;
            this.m_IRQ6_label.Location = new System.Drawing.Point(88, 87);
            this.m_IRQ6_label.Name = "m_IRQ6_label";
            this.m_IRQ6_label.Size = new System.Drawing.Size(64, 16);
            this.m_IRQ6_label.TabIndex = 17;
            this.m_IRQ6_label.Text = "IRQ6";
            this.m_IRQ6_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_IRQ5_label
            // 
            this.m_IRQ5_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_IRQ5_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_IRQ5_label.ImageIndex = 3;
            this.m_IRQ5_label.ImageList = this.m_led_imageList;
            this.m_IRQ5_label.Location = new System.Drawing.Point(88, 71);
            this.m_IRQ5_label.Name = "m_IRQ5_label";
            this.m_IRQ5_label.Size = new System.Drawing.Size(64, 16);
            this.m_IRQ5_label.TabIndex = 16;
            this.m_IRQ5_label.Text = "IRQ5";
            this.m_IRQ5_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_IRQ4_label
            // 
            this.m_IRQ4_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_IRQ4_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_IRQ4_label.ImageIndex = 3;
            this.m_IRQ4_label.ImageList = this.m_led_imageList;
            this.m_IRQ4_label.Location = new System.Drawing.Point(88, 55);
            this.m_IRQ4_label.Name = "m_IRQ4_label";
            this.m_IRQ4_label.Size = new System.Drawing.Size(64, 16);
            this.m_IRQ4_label.TabIndex = 15;
            this.m_IRQ4_label.Text = "IRQ4";
            this.m_IRQ4_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_IRQ3_label
            // 
            this.m_IRQ3_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_IRQ3_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_IRQ3_label.ImageIndex = 3;
            this.m_IRQ3_label.ImageList = this.m_led_imageList;
            this.m_IRQ3_label.Location = new System.Drawing.Point(88, 39);
            this.m_IRQ3_label.Name = "m_IRQ3_label";
            this.m_IRQ3_label.Size = new System.Drawing.Size(64, 16);
            this.m_IRQ3_label.TabIndex = 14;
            this.m_IRQ3_label.Text = "IRQ3";
            this.m_IRQ3_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_IRQ2_label
            // 
            this.m_IRQ2_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_IRQ2_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_IRQ2_label.ImageIndex = 3;
            this.m_IRQ2_label.ImageList = this.m_led_imageList;
            this.m_IRQ2_label.Location = new System.Drawing.Point(88, 23);
            this.m_IRQ2_label.Name = "m_IRQ2_label";
            this.m_IRQ2_label.Size = new System.Drawing.Size(64, 16);
            this.m_IRQ2_label.TabIndex = 13;
            this.m_IRQ2_label.Text = "IRQ2";
            this.m_IRQ2_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_IRQ1_label
            // 
            this.m_IRQ1_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_IRQ1_label.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.m_IRQ1_label.ImageIndex = 3;
            this.m_IRQ1_label.ImageList = this.m_led_imageList;
            this.m_IRQ1_label.Location = new System.Drawing.Point(88, 7);
            this.m_IRQ1_label.Name = "m_IRQ1_label";
            this.m_IRQ1_label.Size = new System.Drawing.Size(64, 16);
            this.m_IRQ1_label.TabIndex = 12;
            this.m_IRQ1_label.Text = "IRQ1";
            this.m_IRQ1_label.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_LWRD_label
            // 
            this.m_LWRD_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_LWRD_label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_LWRD_label.ImageIndex = 1;
            this.m_LWRD_label.ImageList = this.m_led_imageList;
            this.m_LWRD_label.Location = new System.Drawing.Point(8, 184);
            this.m_LWRD_label.Name = "m_LWRD_label";
            this.m_LWRD_label.Size = new System.Drawing.Size(64, 16);
            this.m_LWRD_label.TabIndex = 11;
            this.m_LWRD_label.Text = "LWRD";
            this.m_LWRD_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_WRITE_label
            // 
            this.m_WRITE_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_WRITE_label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_WRITE_label.ImageIndex = 1;
            this.m_WRITE_label.ImageList = this.m_led_imageList;
            this.m_WRITE_label.Location = new System.Drawing.Point(8, 168);
            this.m_WRITE_label.Name = "m_WRITE_label";
            this.m_WRITE_label.Size = new System.Drawing.Size(64, 16);
            this.m_WRITE_label.TabIndex = 10;
            this.m_WRITE_label.Text = "WRITE";
            this.m_WRITE_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_IAC_label
            // 
            this.m_IAC_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_IAC_label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_IAC_label.ImageIndex = 1;
            this.m_IAC_label.ImageList = this.m_led_imageList;
            this.m_IAC_label.Location = new System.Drawing.Point(8, 152);
            this.m_IAC_label.Name = "m_IAC_label";
            this.m_IAC_label.Size = new System.Drawing.Size(64, 16);
            this.m_IAC_label.TabIndex = 9;
            this.m_IAC_label.Text = "IAC";
            this.m_IAC_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_AS_label
            // 
            this.m_AS_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_AS_label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_AS_label.ImageIndex = 1;
            this.m_AS_label.ImageList = this.m_led_imageList;
            this.m_AS_label.Location = new System.Drawing.Point(8, 136);
            this.m_AS_label.Name = "m_AS_label";
            this.m_AS_label.Size = new System.Drawing.Size(64, 16);
            this.m_AS_label.TabIndex = 8;
            this.m_AS_label.Text = "AS";
            this.m_AS_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_DS1_label
            // 
            this.m_DS1_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_DS1_label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_DS1_label.ImageIndex = 1;
            this.m_DS1_label.ImageList = this.m_led_imageList;
            this.m_DS1_label.Location = new System.Drawing.Point(8, 120);
            this.m_DS1_label.Name = "m_DS1_label";
            this.m_DS1_label.Size = new System.Drawing.Size(64, 16);
            this.m_DS1_label.TabIndex = 7;
            this.m_DS1_label.Text = "DS1";
            this.m_DS1_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_DS0_label
            // 
            this.m_DS0_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_DS0_label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_DS0_label.ImageIndex = 1;
            this.m_DS0_label.ImageList = this.m_led_imageList;
            this.m_DS0_label.Location = new System.Drawing.Point(8, 104);
            this.m_DS0_label.Name = "m_DS0_label";
            this.m_DS0_label.Size = new System.Drawing.Size(64, 16);
            this.m_DS0_label.TabIndex = 6;
            this.m_DS0_label.Text = "DS0";
            this.m_DS0_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_AM5_label
            // 
            this.m_AM5_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_AM5_label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_AM5_label.ImageIndex = 3;
            this.m_AM5_label.ImageList = this.m_led_imageList;
            this.m_AM5_label.Location = new System.Drawing.Point(8, 88);
            this.m_AM5_label.Name = "m_AM5_label";
            this.m_AM5_label.Size = new System.Drawing.Size(64, 16);
            this.m_AM5_label.TabIndex = 5;
            this.m_AM5_label.Text = "AM5";
            this.m_AM5_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_AM4_label
            // 
            this.m_AM4_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_AM4_label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_AM4_label.ImageIndex = 3;
            this.m_AM4_label.ImageList = this.m_led_imageList;
            this.m_AM4_label.Location = new System.Drawing.Point(8, 72);
            this.m_AM4_label.Name = "m_AM4_label";
            this.m_AM4_label.Size = new System.Drawing.Size(64, 16);
            this.m_AM4_label.TabIndex = 4;
            this.m_AM4_label.Text = "AM4";
            this.m_AM4_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_AM3_label
            // 
            this.m_AM3_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_AM3_label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_AM3_label.ImageIndex = 3;
            this.m_AM3_label.ImageList = this.m_led_imageList;
            this.m_AM3_label.Location = new System.Drawing.Point(8, 56);
            this.m_AM3_label.Name = "m_AM3_label";
            this.m_AM3_label.Size = new System.Drawing.Size(64, 16);
            this.m_AM3_label.TabIndex = 3;
            this.m_AM3_label.Text = "AM3";
            this.m_AM3_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_AM2_label
            // 
            this.m_AM2_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_AM2_label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_AM2_label.ImageIndex = 3;
            this.m_AM2_label.ImageList = this.m_led_imageList;
            this.m_AM2_label.Location = new System.Drawing.Point(8, 40);
            this.m_AM2_label.Name = "m_AM2_label";
            this.m_AM2_label.Size = new System.Drawing.Size(64, 16);
            this.m_AM2_label.TabIndex = 2;
            this.m_AM2_label.Text = "AM2";
            this.m_AM2_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_AM1_label
            // 
            this.m_AM1_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_AM1_label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_AM1_label.ImageIndex = 3;
            this.m_AM1_label.ImageList = this.m_led_imageList;
            this.m_AM1_label.Location = new System.Drawing.Point(8, 24);
            this.m_AM1_label.Name = "m_AM1_label";
            this.m_AM1_label.Size = new System.Drawing.Size(64, 16);
            this.m_AM1_label.TabIndex = 1;
            this.m_AM1_label.Text = "AM1";
            this.m_AM1_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // m_AM0_label
            // 
            this.m_AM0_label.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_AM0_label.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.m_AM0_label.ImageIndex = 3;
            this.m_AM0_label.ImageList = this.m_led_imageList;
            this.m_AM0_label.Location = new System.Drawing.Point(8, 8);
            this.m_AM0_label.Name = "m_AM0_label";
            this.m_AM0_label.Size = new System.Drawing.Size(64, 16);
            this.m_AM0_label.TabIndex = 0;
            this.m_AM0_label.Text = "AM0";
            this.m_AM0_label.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // DisplaySettingsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(410, 248);
            this.Controls.Add(this.m_IRQ_panel);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_statusBar);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DisplaySettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "I/O settings- Display";
            this.Load += new System.EventHandler(this.DisplaySettingsForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_last_error_statusBarPanel)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.m_IRQ_panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        ///   Update status bar last error
        /// </summary>
        private void UpdateStatusBarLastError()
        {
            // The OK icon is shown only when LastError is cvSuccess; any other code shows KO.
            m_statusBar.Panels[(int) StsPanels.LAST_ERROR].Icon =
                Globals.LibWrapper.LastError == CVErrorCodes.cvSuccess
                    ?
                        Globals.StsIcons[
                            (int) Globals.StsIconsEnum.OK]
                    :
                        Globals.StsIcons[
                            (int) Globals.StsIconsEnum.ERROR];

            // Text comes from LastErrorString and icon from LastError, so both describe the same
            // last driver call, which is the ReadDisplay made just before.
            m_statusBar.Panels[(int) StsPanels.LAST_ERROR].Text =
                Globals.LibWrapper.LastErrorString;

            // Lets the owner of this dialog update its own status bar for the same error.
            OnUpdateStatusBarRequest(
                new UpdateStatusRequestEventArgs(UpdateStatusRequestEventArgs.
                                                     RequestType.LAST_ERROR));
        }

        /// <summary>
        ///   ************************************************************************
        ///   Get all displays info
        /// </summary>
        private void UpdateFromBoard()
        {
            // ReadDisplay fills this structure through ref; the labels are set only from what it
            // returns.
            var display = new CVDisplay();

            // If this read throws, nothing below runs and every label keeps its previous value.
            Globals.LibWrapper.ReadDisplay(ref display);

            // X08 pads to eight upper-case hex digits, so 0xA0 shows as "000000A0".
            m_address_label.Text = String.Format("{0:X08}\n",
                                                 (uint) display.cvAddress);
            // The uint cast makes the value format as an unsigned 32-bit pattern. The text ends
            // with a newline, like the address text.
            m_data_label.Text = String.Format("{0:X08}\n", (uint) display.cvData);

            /* Signal status update */
            m_BREG_label.ImageIndex = display.cvBR
                                          ?
                                              (int) LedImages.GreenOn
                                          :
                                              (int) LedImages.GreenOff;
            // BG maps to the BGNT label. In the same way, DTACK maps to DTK, IACK to IAC, LWORD to
            // LWRD and SYSRES to SREG.
            m_BGNT_label.ImageIndex = display.cvBG
                                          ?
                                              (int) LedImages.GreenOn
                                          :
                                              (int) LedImages.GreenOff;
            // A true flag selects GreenOn (index 0), and false selects GreenOff (index 1).
            m_DTK_label.ImageIndex = display.cvDTACK
                                         ?
                                             (int) LedImages.GreenOn
                                         :
                                             (int) LedImages.GreenOff;
            // DS0 and DS1 are separate bool fields, each lighting its own label.
            m_DS0_label.ImageIndex = display.cvDS0
                                         ?
                                             (int) LedImages.GreenOn
                                         :
                                             (int) LedImages.GreenOff;
            m_DS1_label.ImageIndex = display.cvDS1
                                         ?
                                             (int) LedImages.GreenOn
                                         :
                                             (int) LedImages.GreenOff;
            m_IAC_label.ImageIndex = display.cvIACK
                                         ?
                                             (int) LedImages.GreenOn
                                         :
                                             (int) LedImages.GreenOff;
            m_WRITE_label.ImageIndex = display.cvWRITE
                                           ?
                                               (int) LedImages.GreenOn
                                           :
                                               (int) LedImages.GreenOff;
            // LWORD drives the LWRD label.
            m_LWRD_label.ImageIndex = display.cvLWORD
                                          ?
                                              (int) LedImages.GreenOn
                                          :
                                              (int) LedImages.GreenOff;
            // BERR is the only bus signal drawn with the red images; the other signals use green.
            m_BERR_label.ImageIndex = display.cvBERR
                                          ?
                                              (int) LedImages.RedOn
                                          :
                                              (int) LedImages.RedOff;
            // SYSRES drives the SREG label.
            m_SREG_label.ImageIndex = display.cvSYSRES
                                          ?
                                              (int) LedImages.GreenOn
                                          :
                                              (int) LedImages.GreenOff;
            // Each assignment is independent of the others, so their order here does not change
            // the result.
            m_AS_label.ImageIndex = display.cvAS
                                        ?
                                            (int) LedImages.GreenOn
                                        :
                                            (int) LedImages.GreenOff;

            // Each of the low six bits of cvAM drives one LED, with mask 1 for AM0 up to 0x20 for
            // AM5. For example, cvAM = 0x39 lights AM0, AM3, AM4 and AM5.
            m_AM0_label.ImageIndex = (display.cvAM & 1) != 0
                                         ?
                                             (int) LedImages.RedOn
                                         :
                                             (int) LedImages.RedOff;
            // Mask 2 tests bit 1; for cvAM = 0x39 this bit is clear, so AM1 shows RedOff.
            m_AM1_label.ImageIndex = (display.cvAM & 2) != 0
                                         ?
                                             (int) LedImages.RedOn
                                         :
                                             (int) LedImages.RedOff;
            m_AM2_label.ImageIndex = (display.cvAM & 4) != 0
                                         ?
                                             (int) LedImages.RedOn
                                         :
                                             (int) LedImages.RedOff;
            m_AM3_label.ImageIndex = (display.cvAM & 8) != 0
                                         ?
                                             (int) LedImages.RedOn
                                         :
                                             (int) LedImages.RedOff;
            m_AM4_label.ImageIndex = (display.cvAM & 0x10) != 0
                                         ?
                                             (int) LedImages.RedOn
                                         :
                                             (int) LedImages.RedOff;
            // Bits of cvAM above 0x20 have no label and are not shown.
            m_AM5_label.ImageIndex = (display.cvAM & 0x20) != 0
                                         ?
                                             (int) LedImages.RedOn
                                         :
                                             (int) LedImages.RedOff;

            // IRQ bits are offset by one: bit 0 (mask 1) lights IRQ1 and bit 6 (mask 0x40) lights
            // IRQ7. For example, cvIRQ = 0x41 lights IRQ1 and IRQ7.
            m_IRQ1_label.ImageIndex = (display.cvIRQ & 1) != 0
                                          ?
                                              (int) LedImages.RedOn
                                          :
                                              (int) LedImages.RedOff;
            m_IRQ2_label.ImageIndex = (display.cvIRQ & 2) != 0
                                          ?
                                              (int) LedImages.RedOn
                                          :
                                              (int) LedImages.RedOff;
            m_IRQ3_label.ImageIndex = (display.cvIRQ & 4) != 0
                                          ?
                                              (int) LedImages.RedOn
                                          :
                                              (int) LedImages.RedOff;
            m_IRQ4_label.ImageIndex = (display.cvIRQ & 8) != 0
                                          ?
                                              (int) LedImages.RedOn
                                          :
                                              (int) LedImages.RedOff;
            m_IRQ5_label.ImageIndex = (display.cvIRQ & 0x10) != 0
                                          ?
                                              (int) LedImages.RedOn
                                          :
                                              (int) LedImages.RedOff;
            m_IRQ6_label.ImageIndex = (display.cvIRQ & 0x20) != 0
                                          ?
                                              (int) LedImages.RedOn
                                          :
                                              (int) LedImages.RedOff;
            // Bit 7 (0x80) and higher bits of cvIRQ are not shown, and there is no IRQ0 label.
            m_IRQ7_label.ImageIndex = (display.cvIRQ & 0x40) != 0
                                          ?
                                              (int) LedImages.RedOn
                                          :
                                              (int) LedImages.RedOff;
        }

        #region FORM MANAGEMENT

        /// <summary>
        ///   ************************************************************************
        ///   Called when the display settings form loads
        /// </summary>
        private void DisplaySettingsForm_Load(object sender, EventArgs e)
        {
            // The form still opens if the first read fails; labels then keep their initial state
            // of empty hex boxes and dark LEDs.
            try
            {
                // The same read that the Refresh button performs.
                UpdateFromBoard();
            }
            catch (ObsaToDotNetWrapperException ex)
            {
                // This more specific catch must come before the general Exception catch; both
                // report through the same call.
                Globals.ShowException(ex);
            }
            catch (Exception ex)
            {
                // Catches every other failure so that no exception escapes the Load event.
                Globals.ShowException(ex);
            }
            finally
            {
                // Runs on success and on failure, so the status bar always shows the driver's last
                // error after a load attempt, including the one that made the read throw.
                UpdateStatusBarLastError();
            }
        }

        /// <summary>
        ///   ************************************************************************
        ///   Refresh display data
        /// </summary>
        private void m_refresh_button_Click(object sender, EventArgs e)
        {
            // Each click re-reads the full snapshot. If the read throws, the labels keep the
            // values from the last successful read.
            try
            {
                // Shares its flow with the Load handler, so any change to the read or the error
                // handling belongs in both places.
                UpdateFromBoard();
            }
            catch (ObsaToDotNetWrapperException ex)
            {
                // Reports the wrapper's own exception type; the finally block still runs
                // afterwards.
                Globals.ShowException(ex);
            }
            catch (Exception ex)
            {
                // Any other exception is reported the same way, and the dialog stays open.
                Globals.ShowException(ex);
            }
            finally
            {
                // Refreshes the error panel even when the read failed.
                UpdateStatusBarLastError();
            }
        }

        #endregion
    }
}
