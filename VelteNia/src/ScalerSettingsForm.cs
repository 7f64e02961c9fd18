/*
 * Reads the scaler setup and the source of output 4 from the board through Globals.LibWrapper when
 * the form loads, lets the user edit them, and writes them back on Apply. The Read button sets
 * m_cycle_type and starts m_timer. Each tick stops the timer, reads the cvScaler1 register into
 * the read-only box, and restarts the timer only while Loop is checked and STOP has not been
 * pressed. m_cycle_type and m_do_stop are shared by the click handlers and the tick handler, and a
 * Windows Forms timer ticks on the UI thread, so they need no locking. After each board call the
 * form refreshes its own status bar and raises UpdateStatusBarRequest so a parent form can mirror
 * the state.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.ComponentModel;

using ObsaTo;
using ObsaTo.Types;
using ObsaTo.Exception;

namespace VelteNia
{
	/// <summary>
	/// Dialog for the scaler setup and the source of output 4, with a single or looping read of the
	/// count driven by m_timer.
	/// </summary>
	public class ScalerSettingsForm :  System.Windows.Forms.Form, ICommons
    {
        private System.Windows.Forms.StatusBar m_statusBar;
        private System.Windows.Forms.StatusBarPanel statusBarPanel1;
        private System.Windows.Forms.StatusBarPanel m_last_error_statusBarPanel;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button m_close_button;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox m_end_count_textBox;
        private System.Windows.Forms.ComboBox m_gate_comboBox;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button m_apply_button;
        private System.Windows.Forms.ComboBox m_hit_comboBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button m_enable_button;
        private System.Windows.Forms.Button m_disable_button;
        private System.Windows.Forms.ComboBox m_reset_comboBox;
        private System.Windows.Forms.Button m_reset_counter_button;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton m_autoreset_no_radioButton;
        private System.Windows.Forms.RadioButton m_autoreset_yes_radioButton;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton m_end_count_out4_no_radioButton;
        private System.Windows.Forms.RadioButton m_end_count_out4_yes_radioButton;
        private System.Windows.Forms.Panel m_IRQ_panel;
        private System.Windows.Forms.Button m_read_button;
        private System.Windows.Forms.TextBox m_read_value_textBox;
        /// <summary>
        /// Interval is never set in InitializeComponent, so the Windows Forms default of 100 ms is
        /// the delay before each read.
        /// </summary>
        private System.Windows.Forms.Timer m_timer;

        /// <summary>
        /// Hidden by the designer and made visible only while Loop is checked.
        /// </summary>
        private System.Windows.Forms.Button m_read_loop_stop_button;
        private System.Windows.Forms.CheckBox m_read_loop_checkBox;


        /// <summary>
        /// m_timer is created with this container, so disposing it in Dispose also releases the
        /// timer.
        /// </summary>
        private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Set by STOP, cleared by each accepted Read click, and checked by the tick after every
		/// read.
		/// </summary>
		private bool m_do_stop;
        
        private System.Windows.Forms.StatusBarPanel m_comm_statusBarPanel;
		
		/// <summary>
		/// The order must match the panels passed to m_statusBar.Panels.AddRange, because each
		/// value cast to int indexes Panels.
		/// </summary>
		private enum StsPanels {STATUS, COMUNICATION, LAST_ERROR};

        /// <summary>
        /// NONE means no read is pending; the timer tick does nothing in that state, and the Read
        /// button is accepted only in it.
        /// </summary>
        private enum CycleType { NONE, READ_REGISTER };
        /// <summary>
        /// Starts as NONE, the enum's default value.
        /// </summary>
        private CycleType m_cycle_type;

        /// <summary>
        /// Written only by the IsEndCountValid getter, so it holds the last text that parsed.
        /// </summary>
        private short m_end_count;


		/// <summary>
		/// The lists are filled here, before Load runs UpdateFromBoard, so the board's sources can
		/// be selected.
		/// </summary>
		public ScalerSettingsForm()
		{
			// Must run first, because it creates the combo boxes filled below.
			InitializeComponent();

            // Initialize ComboBoxs
            m_hit_comboBox.Items.Add(new IOSource(CVIOSources.cvInputSrc0));
            // Hit offers only these two sources. Each IOSource wraps one CVIOSources value, read
            // back on Apply through m_io_source.
            m_hit_comboBox.Items.Add(new IOSource(CVIOSources.cvCoincidence));

            // Gate and reset offer the same pair. Choosing cvManualSW enables the matching manual
            // buttons through the SelectedIndexChanged handlers.
            m_gate_comboBox.Items.Add(new IOSource(CVIOSources.cvInputSrc1));
            m_gate_comboBox.Items.Add(new IOSource(CVIOSources.cvManualSW));

            m_reset_comboBox.Items.Add(new IOSource(CVIOSources.cvInputSrc1));
            m_reset_comboBox.Items.Add(new IOSource(CVIOSources.cvManualSW));
		}


		/// <summary>
		/// Standard form disposal. The managed components, including the timer, are released only
		/// when disposing is true.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
				    components.Dispose();
			}
			base.Dispose( disposing );
		}


		#region Windows Forms Designer generated code
        /// <summary>
        /// Designer code. Besides layout, it wires the Load, Closed and Tick handlers and the
        /// button and combo events. The hit combo box has no SelectedIndexChanged handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ScalerSettingsForm));
            this.m_statusBar = new System.Windows.Forms.StatusBar();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.m_comm_statusBarPanel = new System.Windows.Forms.StatusBarPanel();
            this.m_last_error_statusBarPanel = new System.Windows.Forms.StatusBarPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.m_close_button = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.m_end_count_out4_no_radioButton = new System.Windows.Forms.RadioButton();
            this.m_end_count_out4_yes_radioButton = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.m_autoreset_no_radioButton = new System.Windows.Forms.RadioButton();
            this.m_autoreset_yes_radioButton = new System.Windows.Forms.RadioButton();
            this.m_reset_counter_button = new System.Windows.Forms.Button();
            this.m_reset_comboBox = new System.Windows.Forms.ComboBox();
            this.m_disable_button = new System.Windows.Forms.Button();
            this.m_enable_button = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.m_end_count_textBox = new System.Windows.Forms.TextBox();
            this.m_gate_comboBox = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.m_apply_button = new System.Windows.Forms.Button();
            this.m_hit_comboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.m_IRQ_panel = new System.Windows.Forms.Panel();
            this.m_read_loop_stop_button = new System.Windows.Forms.Button();
            this.m_read_loop_checkBox = new System.Windows.Forms.CheckBox();
            this.m_read_button = new System.Windows.Forms.Button();
            this.m_read_value_textBox = new System.Windows.Forms.TextBox();
            this.m_timer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_comm_statusBarPanel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_last_error_statusBarPanel)).BeginInit();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.m_IRQ_panel.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_statusBar
            // 
            this.m_statusBar.Location = new System.Drawing.Point(0, 250);
            this.m_statusBar.Name = "m_statusBar";
            this.m_statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusBarPanel1,
            this.m_comm_statusBarPanel,
            this.m_last_error_statusBarPanel});
            this.m_statusBar.ShowPanels = true;
            this.m_statusBar.Size = new System.Drawing.Size(546, 22);
            this.m_statusBar.SizingGrip = false;
            this.m_statusBar.TabIndex = 3;
            // 
            // statusBarPanel1
            // 
            this.statusBarPanel1.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.statusBarPanel1.Text = "Status";
            this.statusBarPanel1.Width = 60;
            // 
            // m_comm_statusBarPanel
            // 
            this.m_comm_statusBarPanel.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.m_comm_statusBarPanel.MinWidth = 30;
            this.m_comm_statusBarPanel.ToolTipText = "Comunication status";
            this.m_comm_statusBarPanel.Width = 30;
            // 
            // m_last_error_statusBarPanel
            // 
            this.m_last_error_statusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.m_last_error_statusBarPanel.Icon = ((System.Drawing.Icon)(resources.GetObject("m_last_error_statusBarPanel.Icon")));
            this.m_last_error_statusBarPanel.Width = 456;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel1.Controls.Add(this.m_close_button);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(458, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(88, 250);
            this.panel1.TabIndex = 4;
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
            this.panel2.Controls.Add(this.groupBox1);
            this.panel2.Controls.Add(this.groupBox2);
            this.panel2.Controls.Add(this.m_reset_counter_button);
            this.panel2.Controls.Add(this.m_reset_comboBox);
            this.panel2.Controls.Add(this.m_disable_button);
            this.panel2.Controls.Add(this.m_enable_button);
            this.panel2.Controls.Add(this.label3);
            this.panel2.Controls.Add(this.label4);
            this.panel2.Controls.Add(this.m_end_count_textBox);
            this.panel2.Controls.Add(this.m_gate_comboBox);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.m_apply_button);
            this.panel2.Controls.Add(this.m_hit_comboBox);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Location = new System.Drawing.Point(8, 8);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(440, 168);
            this.panel2.TabIndex = 5;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.m_end_count_out4_no_radioButton);
            this.groupBox1.Controls.Add(this.m_end_count_out4_yes_radioButton);
            this.groupBox1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox1.Location = new System.Drawing.Point(176, 112);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(160, 48);
            this.groupBox1.TabIndex = 20;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "End Count on OUT 4";
            // 
            // m_end_count_out4_no_radioButton
            // 
            this.m_end_count_out4_no_radioButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_end_count_out4_no_radioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_end_count_out4_no_radioButton.Location = new System.Drawing.Point(80, 24);
            this.m_end_count_out4_no_radioButton.Name = "m_end_count_out4_no_radioButton";
            this.m_end_count_out4_no_radioButton.Size = new System.Drawing.Size(56, 16);
            this.m_end_count_out4_no_radioButton.TabIndex = 1;
            this.m_end_count_out4_no_radioButton.Text = "No";
            // 
            // m_end_count_out4_yes_radioButton
            // 
            this.m_end_count_out4_yes_radioButton.Checked = true;
            this.m_end_count_out4_yes_radioButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_end_count_out4_yes_radioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_end_count_out4_yes_radioButton.Location = new System.Drawing.Point(8, 24);
            this.m_end_count_out4_yes_radioButton.Name = "m_end_count_out4_yes_radioButton";
            this.m_end_count_out4_yes_radioButton.Size = new System.Drawing.Size(56, 16);
            this.m_end_count_out4_yes_radioButton.TabIndex = 0;
            this.m_end_count_out4_yes_radioButton.TabStop = true;
            this.m_end_count_out4_yes_radioButton.Text = "Yes";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.m_autoreset_no_radioButton);
            this.groupBox2.Controls.Add(this.m_autoreset_yes_radioButton);
            this.groupBox2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox2.Location = new System.Drawing.Point(8, 112);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(160, 48);
            this.groupBox2.TabIndex = 19;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Auto reset";
            // 
            // m_autoreset_no_radioButton
            // 
            this.m_autoreset_no_radioButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_autoreset_no_radioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_autoreset_no_radioButton.Location = new System.Drawing.Point(80, 24);
            this.m_autoreset_no_radioButton.Name = "m_autoreset_no_radioButton";
            this.m_autoreset_no_radioButton.Size = new System.Drawing.Size(56, 16);
            this.m_autoreset_no_radioButton.TabIndex = 1;
            this.m_autoreset_no_radioButton.Text = "No";
            // 
            // m_autoreset_yes_radioButton
            // 
            this.m_autoreset_yes_radioButton.Checked = true;
            this.m_autoreset_yes_radioButton.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_autoreset_yes_radioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_autoreset_yes_radioButton.Location = new System.Drawing.Point(8, 24);
            this.m_autoreset_yes_radioButton.Name = "m_autoreset_yes_radioButton";
            this.m_autoreset_yes_radioButton.Size = new System.Drawing.Size(56, 16);
            this.m_autoreset_yes_radioButton.TabIndex = 0;
            this.m_autoreset_yes_radioButton.TabStop = true;
            this.m_autoreset_yes_radioButton.Text = "Yes";
            // 
            // m_reset_counter_button
            // 
            this.m_reset_counter_button.BackColor = System.Drawing.Color.LightGray;
            this.m_reset_counter_button.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_reset_counter_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_reset_counter_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_reset_counter_button.Location = new System.Drawing.Point(272, 80);
            this.m_reset_counter_button.Name = "m_reset_counter_button";
            this.m_reset_counter_button.Size = new System.Drawing.Size(152, 23);
            this.m_reset_counter_button.TabIndex = 18;
            this.m_reset_counter_button.Text = "Reset counter";
            this.m_reset_counter_button.Click += new System.EventHandler(this.m_reset_counter_button_Click);
            // 
            // m_reset_comboBox
            // 
            this.m_reset_comboBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_reset_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_reset_comboBox.Location = new System.Drawing.Point(144, 80);
            this.m_reset_comboBox.Name = "m_reset_comboBox";
            this.m_reset_comboBox.Size = new System.Drawing.Size(120, 21);
            this.m_reset_comboBox.TabIndex = 17;
            this.m_reset_comboBox.SelectedIndexChanged += new System.EventHandler(this.m_reset_comboBox_SelectedIndexChanged);
            // 
            // m_disable_button
            // 
            this.m_disable_button.BackColor = System.Drawing.Color.LightGray;
            this.m_disable_button.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_disable_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_disable_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_disable_button.Location = new System.Drawing.Point(352, 32);
            this.m_disable_button.Name = "m_disable_button";
            this.m_disable_button.TabIndex = 16;
            this.m_disable_button.Text = "Disable";
            this.m_disable_button.Click += new System.EventHandler(this.m_disable_button_Click);
            // 
            // m_enable_button
            // 
            this.m_enable_button.BackColor = System.Drawing.Color.LightGray;
            this.m_enable_button.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_enable_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_enable_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_enable_button.Location = new System.Drawing.Point(272, 32);
            this.m_enable_button.Name = "m_enable_button";
            this.m_enable_button.TabIndex = 15;
            this.m_enable_button.Text = "Enable";
            this.m_enable_button.Click += new System.EventHandler(this.m_enable_button_Click);
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(144, 56);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 23);
            this.label3.TabIndex = 6;
            this.label3.Text = "Reset:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label4
            // 
            this.label4.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(8, 56);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 23);
            this.label4.TabIndex = 4;
            this.label4.Text = "End count:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_end_count_textBox
            // 
            this.m_end_count_textBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_end_count_textBox.Location = new System.Drawing.Point(8, 80);
            this.m_end_count_textBox.Name = "m_end_count_textBox";
            this.m_end_count_textBox.Size = new System.Drawing.Size(120, 21);
            this.m_end_count_textBox.TabIndex = 5;
            this.m_end_count_textBox.Text = "";
            // 
            // m_gate_comboBox
            // 
            this.m_gate_comboBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_gate_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_gate_comboBox.Location = new System.Drawing.Point(144, 32);
            this.m_gate_comboBox.Name = "m_gate_comboBox";
            this.m_gate_comboBox.Size = new System.Drawing.Size(120, 21);
            this.m_gate_comboBox.TabIndex = 3;
            this.m_gate_comboBox.SelectedIndexChanged += new System.EventHandler(this.m_gate_comboBox_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(144, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(120, 23);
            this.label2.TabIndex = 2;
            this.label2.Text = "Gate:";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_apply_button
            // 
            this.m_apply_button.BackColor = System.Drawing.Color.LightGray;
            this.m_apply_button.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_apply_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_apply_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_apply_button.Location = new System.Drawing.Point(352, 128);
            this.m_apply_button.Name = "m_apply_button";
            this.m_apply_button.TabIndex = 14;
            this.m_apply_button.Text = "Apply";
            this.m_apply_button.Click += new System.EventHandler(this.m_apply_button_Click);
            // 
            // m_hit_comboBox
            // 
            this.m_hit_comboBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_hit_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_hit_comboBox.Location = new System.Drawing.Point(8, 32);
            this.m_hit_comboBox.Name = "m_hit_comboBox";
            this.m_hit_comboBox.Size = new System.Drawing.Size(120, 21);
            this.m_hit_comboBox.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(8, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(120, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "Hit:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // m_IRQ_panel
            // 
            this.m_IRQ_panel.BackColor = System.Drawing.Color.Beige;
            this.m_IRQ_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_IRQ_panel.Controls.Add(this.m_read_loop_stop_button);
            this.m_IRQ_panel.Controls.Add(this.m_read_loop_checkBox);
            this.m_IRQ_panel.Controls.Add(this.m_read_button);
            this.m_IRQ_panel.Controls.Add(this.m_read_value_textBox);
            this.m_IRQ_panel.Location = new System.Drawing.Point(8, 184);
            this.m_IRQ_panel.Name = "m_IRQ_panel";
            this.m_IRQ_panel.Size = new System.Drawing.Size(440, 56);
            this.m_IRQ_panel.TabIndex = 6;
            // 
            // m_read_loop_stop_button
            // 
            this.m_read_loop_stop_button.BackColor = System.Drawing.Color.LightGray;
            this.m_read_loop_stop_button.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_read_loop_stop_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_read_loop_stop_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_read_loop_stop_button.Location = new System.Drawing.Point(352, 15);
            this.m_read_loop_stop_button.Name = "m_read_loop_stop_button";
            this.m_read_loop_stop_button.TabIndex = 11;
            this.m_read_loop_stop_button.Text = "STOP";
            this.m_read_loop_stop_button.Visible = false;
            this.m_read_loop_stop_button.Click += new System.EventHandler(this.m_read_loop_stop_button_Click);
            // 
            // m_read_loop_checkBox
            // 
            this.m_read_loop_checkBox.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_read_loop_checkBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_read_loop_checkBox.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_read_loop_checkBox.Location = new System.Drawing.Point(280, 15);
            this.m_read_loop_checkBox.Name = "m_read_loop_checkBox";
            this.m_read_loop_checkBox.Size = new System.Drawing.Size(64, 24);
            this.m_read_loop_checkBox.TabIndex = 10;
            this.m_read_loop_checkBox.Text = "Loop";
            this.m_read_loop_checkBox.CheckStateChanged += new System.EventHandler(this.m_read_loop_checkBox_CheckStateChanged);
            // 
            // m_read_button
            // 
            this.m_read_button.BackColor = System.Drawing.Color.LightGray;
            this.m_read_button.Cursor = System.Windows.Forms.Cursors.Hand;
            this.m_read_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.m_read_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.m_read_button.Location = new System.Drawing.Point(8, 16);
            this.m_read_button.Name = "m_read_button";
            this.m_read_button.Size = new System.Drawing.Size(80, 23);
            this.m_read_button.TabIndex = 0;
            this.m_read_button.Text = "Read";
            this.m_read_button.Click += new System.EventHandler(this.m_read_button_Click);
            // 
            // m_read_value_textBox
            // 
            this.m_read_value_textBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.m_read_value_textBox.Location = new System.Drawing.Point(104, 16);
            this.m_read_value_textBox.Name = "m_read_value_textBox";
            this.m_read_value_textBox.ReadOnly = true;
            this.m_read_value_textBox.Size = new System.Drawing.Size(80, 21);
            this.m_read_value_textBox.TabIndex = 1;
            this.m_read_value_textBox.Text = "";
            // 
            // m_timer
            // 
            this.m_timer.Tick += new System.EventHandler(this.m_timer_Tick);
            // 
            // ScalerSettingsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(546, 272);
            this.Controls.Add(this.m_IRQ_panel);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.m_statusBar);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ScalerSettingsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "I/O settings- Scaler";
            this.Load += new System.EventHandler(this.ScalerSettingsForm_Load);
            this.Closed += new System.EventHandler(this.ScalerSettingsForm_Closed);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_comm_statusBarPanel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.m_last_error_statusBarPanel)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.m_IRQ_panel.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion


        #region ICommons Members
        /// <summary>
        /// Raised with a RequestType flag set so a listener knows which of its status indicators to
        /// refresh.
        /// </summary>
        public event UpdateStatusRequestEventHandler UpdateStatusBarRequest;


        /// <summary>
        /// Skips raising when nothing has subscribed.
        /// </summary>
        protected virtual void OnUpdateStatusBarRequest(UpdateStatusRequestEventArgs e) 
        {
            if( UpdateStatusBarRequest != null )
                UpdateStatusBarRequest(this, e);
        }

        /// <summary>
        /// The OK icon means the last call succeeded and the ERROR icon means it failed.
        /// </summary>
        private void UpdateStatusBarLastError()
        {
            // Update the status bar on the LAST_ERROR panel
            m_statusBar.Panels[(int)StsPanels.LAST_ERROR].Icon = (Globals.LibWrapper.LastError == 
                CVErrorCodes.cvSuccess) ? Globals.StsIcons[(int)Globals.StsIconsEnum.OK] : Globals.StsIcons[(int)Globals.StsIconsEnum.ERROR];

            // The text of the last error is shown next to the icon chosen above.
            m_statusBar.Panels[(int)StsPanels.LAST_ERROR].Text = Globals.LibWrapper.LastErrorString;

            // Notify the change at lower level parent(main_form) to update MDI child(this) mini status bar
            OnUpdateStatusBarRequest(new UpdateStatusRequestEventArgs(
                UpdateStatusRequestEventArgs.RequestType.LAST_ERROR));

        }

        /// <summary>
        /// The COMUNICATION_ON icon marks a transfer in progress and COMUNICATION_OFF marks idle.
        /// </summary>
        private void UpdateStatusBarComunication(bool tx_on) 
        {
            // Update the status bar on the COMUNICATION panel
            m_statusBar.Panels[(int)StsPanels.COMUNICATION].Icon = (tx_on) ? 
                Globals.StsIcons[(int)Globals.StsIconsEnum.COMUNICATION_ON] : Globals.StsIcons[(int)Globals.StsIconsEnum.COMUNICATION_OFF];
        }
        #endregion


        /// <summary>
        /// Makes two bus reads and changes no control until both succeed. Any exception goes up to
        /// the caller, which is ScalerSettingsForm_Load.
        /// </summary>
        private void UpdateFromBoard()
        {
            // These starting values exist because ref arguments must be assigned before the call.
            short          end_count    = 0;
            // These starting values are overwritten by GetScalerConf.
            bool           autorst      = false;
            CVIOSources   hit_source    = CVIOSources.cvInputSrc0;
            CVIOSources   gate_source   = CVIOSources.cvInputSrc1;
            CVIOSources   rst_source    = CVIOSources.cvInputSrc1;
            CVLEDPolarity led_pol       = CVLEDPolarity.cvActiveHigh;
            CVIOPolarity  out_pol       = CVIOPolarity.cvDirect;
            // These starting values are overwritten by GetOutputConf.
            CVIOSources   out_source    = CVIOSources.cvVMESignals;

            // Get Scaler configurations
            Globals.LibWrapper.GetScalerConf(ref end_count, ref autorst, ref hit_source, ref gate_source, ref rst_source);
            // Polarity and LED polarity are read only because the call needs them; only out_source
            // is used here.
            Globals.LibWrapper.GetOutputConf(CVOutputSelect.cvOutput4, ref out_pol, ref led_pol, ref out_source);

            // Update form
            m_end_count_textBox.Text    = end_count.ToString();
            m_autoreset_yes_radioButton.Checked = autorst;
            // Setting Checked to false on "Yes" does not check "No" by itself, so "No" is set
            // explicitly. For example, autorst false gives Yes unchecked and No checked.
            m_autoreset_no_radioButton.Checked  = !m_autoreset_yes_radioButton.Checked;
            // The combo box looks up a fresh IOSource through Items.IndexOf, so it matches by
            // equality, not by reference.
            m_hit_comboBox.SelectedItem         = new IOSource(hit_source);
            // Changing the selection raises SelectedIndexChanged, so loading the board's gate
            // source also enables or disables Enable and Disable.
            m_gate_comboBox.SelectedItem        = new IOSource(gate_source);
            // The same event sets whether Reset counter is enabled.
            m_reset_comboBox.SelectedItem       = new IOSource(rst_source);
            // Any source other than cvMiscSignals shows as "No", so applying afterwards writes
            // cvVMESignals.
            m_end_count_out4_yes_radioButton.Checked  = out_source == CVIOSources.cvMiscSignals;
            // Set explicitly for the same reason as the auto reset pair.
            m_end_count_out4_no_radioButton.Checked   = !m_end_count_out4_yes_radioButton.Checked;
        }


		#region Private methods
		/// <summary>
		/// A failed read leaves the controls at their designer defaults. The status bar is updated
		/// either way.
		/// </summary>
		private void ScalerSettingsForm_Load(object sender, System.EventArgs e)
		{
		    // Runs once when the form first loads, before it is shown.
		    try
		    {
			    // Read hardware configuration
			    UpdateFromBoard();
		    }
		    catch(ObsaToDotNetWrapperException excpt)
		    {
			    // Wrapper exceptions are caught first. Both catches show the exception the same
			    // way.
			    Globals.ShowException(excpt);
		    }
		    catch(System.Exception excpt)
		    {
			    Globals.ShowException(excpt);
		    }
		    finally
		    {
			    // Runs whether or not the read failed, so the icon reflects the wrapper's
			    // LastError.
			    UpdateStatusBarLastError();
		    }
		}


		/// <summary>
		/// The getter also stores the parsed value in m_end_count. It takes base-10 text in the
		/// short range -32768 to 32767. Text such as "40000" or "abc" returns false and leaves
		/// m_end_count unchanged.
		/// </summary>
		private bool IsEndCountValid 
		{
			// Used only by m_apply_button_Click, which reads m_end_count right after this returns
			// true.
			get 
			{
				try
				{
					// Spaces around the number are trimmed first. For example, " 120 " gives 120,
					// and "-5" is accepted as -5.
					m_end_count = Convert.ToInt16(m_end_count_textBox.Text.Trim(), 10);
					return true;
				}
				catch 
				{
					// Any parse exception, including overflow, becomes false.
					return false;
				}
			}
		}

		
		/// <summary>
		/// The scaler setup is written before output 4. If writing the scaler setup throws, output
		/// 4 is left as it was.
		/// </summary>
		private void m_apply_button_Click(object sender, System.EventArgs e)
		{
            try
            {
                // These starting values exist for the ref arguments of GetOutputConf below.
                CVLEDPolarity led_pol       = CVLEDPolarity.cvActiveHigh;
                CVIOPolarity out_pol        = CVIOPolarity.cvDirect;
                CVIOSources out_source      = CVIOSources.cvVMESignals;

                // Check panel value
                if (!IsEndCountValid)
                {
                    // ProductName is used as the message box caption.
                    MessageBox.Show(this, "Please insert a valid end count value!", this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    m_end_count_textBox.Focus();
                    // This return is inside try, so finally still refreshes the status bar, using
                    // the LastError of the previous board call.
                    return;
                }

                // Set Scaler configurations
                Globals.LibWrapper.SetScalerConf(
                m_end_count, 
                m_autoreset_yes_radioButton.Checked,
                ((IOSource)m_hit_comboBox.SelectedItem).m_io_source, 
                ((IOSource)m_gate_comboBox.SelectedItem).m_io_source, 
                ((IOSource)m_reset_comboBox.SelectedItem).m_io_source);

                // Output 4 is read back first so that its polarity and LED polarity are written
                // back as they are, and only its source changes.
                Globals.LibWrapper.GetOutputConf(CVOutputSelect.cvOutput4, ref out_pol, ref led_pol, ref out_source);

                // "Yes" selects cvMiscSignals and "No" selects cvVMESignals. This is the reverse
                // of the mapping used in UpdateFromBoard.
                Globals.LibWrapper.SetOutputConf(
                    CVOutputSelect.cvOutput4,
                    out_pol,
                    led_pol,
                    m_end_count_out4_yes_radioButton.Checked ? CVIOSources.cvMiscSignals : CVIOSources.cvVMESignals);

            }
            catch (ObsaToDotNetWrapperException excpt)
            {
                // Whatever the wrapper call threw, the status bar is refreshed in finally.
                Globals.ShowException(excpt);
            }
            catch (System.Exception excpt)
            {
                Globals.ShowException(excpt);
            }
            finally
            {
                // Shows the outcome of the last wrapper call that ran, which is SetOutputConf when
                // all calls succeed.
                UpdateStatusBarLastError();
            }
		}
		#endregion

        #region Date acquisition
        /// <summary>
        /// Runs only after m_read_button_Click starts the timer, or after a loop pass restarts it.
        /// </summary>
        private void m_timer_Tick(object sender, System.EventArgs e)
        {
            try
            {
                // Stopping the timer first keeps ticks from piling up while the bus read runs. It
                // is restarted below only when another loop pass is wanted.
                m_timer.Stop();
                // The busy icon is shown at once, even when no read turns out to be pending.
                UpdateStatusBarComunication(true);
                // The parent is told of the transfer by the same request type.
                OnUpdateStatusBarRequest(new UpdateStatusRequestEventArgs(UpdateStatusRequestEventArgs.RequestType.COMUNICATION_ON));

                // Not cycling, done!
                if (m_cycle_type == CycleType.NONE)
                {
                    UpdateStatusBarComunication(false);
                    OnUpdateStatusBarRequest(new UpdateStatusRequestEventArgs(UpdateStatusRequestEventArgs.RequestType.COMUNICATION_OFF));
                    // Returning here still runs finally, which sets the icons to idle again
                    // because the state is NONE.
                    return;
                }

                // Read data as required
                switch (m_cycle_type)
                {
                    case CycleType.READ_REGISTER:
                        {
                            // The value passed by ref and overwritten by ReadRegister.
                            uint data = 0;
                            try
                            {
                                // Reads the scaler count register of the board.
                                Globals.LibWrapper.ReadRegister(CVRegisters.cvScaler1, ref data);

                                // Format and show value
                                m_read_value_textBox.Text = data.ToString();
                            }
                            catch
                            {
                                // A failed read shows "???" and does not end a loop. The error
                                // reaches the status bars through LAST_ERROR.
                                m_read_value_textBox.Text = "???";
                            }

                            // Tells the parent the LAST_ERROR state may have changed; this form's
                            // own panel is updated in finally.
                            OnUpdateStatusBarRequest(new UpdateStatusRequestEventArgs(UpdateStatusRequestEventArgs.RequestType.LAST_ERROR));
                            break;
                        }
                    // Any other state goes back to NONE and returns without restarting the timer.
                    default:
                        m_cycle_type = CycleType.NONE;
                        return;
                }

                // The loop ends on the tick after STOP is pressed or Loop is unchecked. Without
                // Loop, a Read click gives exactly one read.
                if (m_read_loop_checkBox.Checked && !m_do_stop)
                {
                    // Restarted timer means the next read comes one interval later.
                    m_timer.Start();
                }
                else
                {
                    // Without another pass the cycle ends, and a new Read click is accepted again.
                    m_cycle_type = CycleType.NONE;
                }
            }
            catch (ObsaToDotNetWrapperException excpt)
            {
                // Unlike the general catch below, this catch leaves m_cycle_type unchanged.
                Globals.ShowException(excpt);
            }
            catch (System.Exception excpt)
            {
                // Any other exception ends the cycle before it is shown.
                m_cycle_type = CycleType.NONE;
                Globals.ShowException(excpt);
            }
            finally
            {
                // Update mini status bar on the MDI parent form
                OnUpdateStatusBarRequest(new UpdateStatusRequestEventArgs(
                    UpdateStatusRequestEventArgs.RequestType.LAST_ERROR |
                    ((m_cycle_type == CycleType.NONE) ? 
                        UpdateStatusRequestEventArgs.RequestType.COMUNICATION_OFF : 
                        UpdateStatusRequestEventArgs.RequestType.COMUNICATION_ON)));
                // Refreshes this form's LAST_ERROR panel for every tick, including ones that read
                // nothing.
                UpdateStatusBarLastError();
                // The icon stays on between loop passes and turns off once the state is NONE.
                UpdateStatusBarComunication(!(m_cycle_type == CycleType.NONE));
            }
        }


        /// <summary>
        /// Shows STOP only while Loop is checked. Unchecking Loop also ends a running loop at its
        /// next tick.
        /// </summary>
        private void m_read_loop_checkBox_CheckStateChanged(object sender, System.EventArgs e)
        {
            m_read_loop_stop_button.Visible = m_read_loop_checkBox.Checked;
        }

        private void m_read_loop_stop_button_Click(object sender, System.EventArgs e)
        {
            // Takes effect at the next tick, which then resets m_cycle_type to NONE.
            m_do_stop = true;
        }

        private void m_read_button_Click(object sender, System.EventArgs e)
        {
            // A second click while a cycle is pending is ignored, so two reads never share the
            // timer.
            if( m_cycle_type != CycleType.NONE)
                return;

            // This clears a STOP left over from an earlier loop; otherwise a new loop would end
            // after one read.
            m_do_stop = false;
            // The first read happens on the first tick, one timer interval after the click.
            m_cycle_type = CycleType.READ_REGISTER;
            m_timer.Start();
        }
        #endregion

        /// <summary>
        /// Enabled only when the reset source is cvManualSW. On failure the exception is shown and
        /// the status bar still updates.
        /// </summary>
        private void m_reset_counter_button_Click(object sender, System.EventArgs e)
        {
           try
            {
                // Reset counter
                Globals.LibWrapper.ResetScalerCount();
            }
            catch (ObsaToDotNetWrapperException excpt)
            {
                Globals.ShowException(excpt);
            }
            catch (System.Exception excpt)
            {
                Globals.ShowException(excpt);
            }
            finally
            {
                UpdateStatusBarLastError();
            }
        }

        /// <summary>
        /// Enabled only when the gate source is cvManualSW. It follows the same show-and-update
        /// error pattern.
        /// </summary>
        private void m_enable_button_Click(object sender, System.EventArgs e)
        {
            try
            {
                // Enable Gate
                Globals.LibWrapper.EnableScalerGate();
            }
            catch (ObsaToDotNetWrapperException excpt)
            {
                Globals.ShowException(excpt);
            }
            catch (System.Exception excpt)
            {
                Globals.ShowException(excpt);
            }
            finally
            {
                UpdateStatusBarLastError();
            }
        }

        /// <summary>
        /// Mirrors m_enable_button_Click and calls DisableScalerGate instead.
        /// </summary>
        private void m_disable_button_Click(object sender, System.EventArgs e)
        {
           try
            {
                // Disable Gate
                Globals.LibWrapper.DisableScalerGate();
            }
            catch (ObsaToDotNetWrapperException excpt)
            {
                Globals.ShowException(excpt);
            }
            catch (System.Exception excpt)
            {
                Globals.ShowException(excpt);
            }
            finally
            {
                UpdateStatusBarLastError();
            }
        }

        /// <summary>
        /// With cvInputSrc1 as the gate source, the Enable and Disable buttons stay disabled.
        /// </summary>
        private void m_gate_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Enable buttons only when choice is VME controller
            bool enable = ((IOSource)m_gate_comboBox.SelectedItem).m_io_source == CVIOSources.cvManualSW;

            // Both manual gate buttons follow the same flag. For example, choosing cvManualSW
            // gives true and enables both.
            m_enable_button.Enabled     = enable;
            m_disable_button.Enabled    = enable;
        }

        /// <summary>
        /// With cvInputSrc1 as the reset source, the Reset counter button stays disabled.
        /// </summary>
        private void m_reset_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Enable button only when choice is VME controller
            bool enable = ((IOSource)m_reset_comboBox.SelectedItem).m_io_source == CVIOSources.cvManualSW;

            // Same rule as the gate buttons, applied to the reset source.
            m_reset_counter_button.Enabled = enable;
        }

        /// <summary>
        /// After close, any tick still queued sees NONE and returns without touching the bus.
        /// </summary>
        private void ScalerSettingsForm_Closed(object sender, System.EventArgs e)
        {
            // Setting NONE here also rejects nothing: the form is closed, and the next tick's
            // early return keeps the bus untouched.
            m_cycle_type = CycleType.NONE;
        }
    }
}
