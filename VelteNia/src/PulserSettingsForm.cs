/*
 * A settings dialog for one hardware pulser that reads and writes its configuration through
 * Globals.LibWrapper. The constructor fills the choice lists for the pulser it is given. Load
 * reads the board's current settings into the fields, sets m_loaded and then enables the Start and
 * Stop buttons. Apply parses the three text boxes into byte fields and writes them back together
 * with the selected units and sources. Every board call ends in UpdateStatusBarLastError, which
 * refreshes the last-error panel and raises UpdateStatusBarRequest so a listener can refresh its
 * own status bar.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VelteNia
{
	/// <summary>
	/// Summary description for PulserSettingsForm.
	/// </summary>
	public class PulserSettingsForm : System.Windows.Forms.Form, ICommons
	{
		#region Panels positions on status bar
	
		/// <summary>
		/// Panels indices
		/// </summary>
		enum StsPanels: int
		{
			/// <summary>
			/// The status panel
			/// </summary>
			STATUS=0,

			/// <summary>
			/// The last error panel
			/// </summary>
			LAST_ERROR
		}
		#endregion //Panels positions on status bar

		/// <summary>
		/// The two panels are added to this bar in the order statusBarPanel1 then
		/// m_last_error_statusBarPanel, which is the order StsPanels indexes them by.
		/// </summary>
		private System.Windows.Forms.StatusBar m_statusBar;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		private System.Windows.Forms.StatusBarPanel m_last_error_statusBarPanel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button m_close_button;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ComboBox m_units_comboBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button m_apply_button;
		private System.Windows.Forms.ComboBox m_pulser_select_comboBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox m_period_textBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox m_width_textBox;
		private System.Windows.Forms.ComboBox m_stop_comboBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox m_start_comboBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox m_pulse_number_textBox;
		private System.Windows.Forms.Panel m_IRQ_panel;
		private System.Windows.Forms.Button m_stop_button;
		private System.Windows.Forms.Button m_start_button;
		private System.Windows.Forms.ComboBox m_output_comboBox;
		private System.Windows.Forms.Label label8;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// This stays false until the finally block of the Load handler sets it. The selection
		/// handlers check it, so changes made while the constructor fills the lists do not reach
		/// the board or the buttons.
		/// </summary>
		private bool m_loaded;
		/// <summary>
		/// m_period, m_width and m_pulse_number are written only as a side effect of the
		/// IsPeriodValid, IsWidthValid and IsPulseNumberValid getters. They are read only by the
		/// Apply handler, after those getters have passed.
		/// </summary>
		private byte m_period;
		private byte m_width;
		private byte m_pulse_number;
		/// <summary>
		/// This is the backing delegate for the explicit add and remove accessors below. It stays
		/// null until the first handler subscribes.
		/// </summary>
		private event UpdateStatusRequestEventHandler m_update_status_bar_request = null;

		/// <summary>
		/// Update status bar request event
		/// </summary>
		public event UpdateStatusRequestEventHandler UpdateStatusBarRequest
		{
			add
			{
				m_update_status_bar_request += value;
			}
			remove
			{
				m_update_status_bar_request -= value;
			}
		}

		/// <summary>
		/// Invokes the update status bar request event
		/// </summary>
		/// <param name="e"></param>
		protected virtual void OnUpdateStatusBarRequest(UpdateStatusRequestEventArgs e)
		{
			// When no handler has subscribed, the delegate is null, so the request is dropped
			// instead of raising a NullReferenceException.
			if(m_update_status_bar_request != null)
			{
				m_update_status_bar_request(this, e);
			}
		}

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pulser_select"></param>
		public PulserSettingsForm(ObsaTo.Types.CVPulserSelect pulser_select)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// The pulser list holds only this one item, so the pulser cannot be changed from this
			// form. Setting index 0 raises its handler, which returns early because m_loaded is
			// still false.
			m_pulser_select_comboBox.Items.Add(new PulserSelect(pulser_select));
			m_pulser_select_comboBox.SelectedIndex = 0;
			// The stop list and output list depend on the pulser. Pulser A gets Input_0 and
			// outputs 0 and 1, and pulser B gets Input_1 and outputs 2 and 3.
			switch( pulser_select)
			{
                case ObsaTo.Types.CVPulserSelect.cvPulserA:
					this.m_stop_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInput0, "Input_0"));
					this.m_output_comboBox.Items.Add(new OutputSelect(ObsaTo.Types.CVOutputSelect.cvOutput0));
					this.m_output_comboBox.Items.Add(new OutputSelect(ObsaTo.Types.CVOutputSelect.cvOutput1));
					break;
                case ObsaTo.Types.CVPulserSelect.cvPulserB:
					this.m_stop_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInput1, "Input_1"));
					this.m_output_comboBox.Items.Add(new OutputSelect(ObsaTo.Types.CVOutputSelect.cvOutput2));
					this.m_output_comboBox.Items.Add(new OutputSelect(ObsaTo.Types.CVOutputSelect.cvOutput3));
					break;
				default:
					// Any other pulser value throws here, after the pulser item has been added but
					// before the other lists are filled.
					throw (new System.Exception(String.Format("Unsupported pulser select type {0}", pulser_select)));
			}
			// Software is added after the pulser's input, so index 0 selects the input as the
			// default stop source. EnableStartStopControls compares against cvManualSW, which
			// enables the Stop button only when Software is chosen.
			m_stop_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvManualSW, "Software"));
			m_stop_comboBox.SelectedIndex = 0;
			// Setting this index raises m_output_comboBox_SelectedIndexChanged. That handler does
			// not check m_loaded, so the first output is configured on the board while the form is
			// still being built.
			m_output_comboBox.SelectedIndex = 0;
			m_units_comboBox.Items.Add(new TimeUnits(ObsaTo.Types.CVTimeUnits.cvUnit25ns));
			m_units_comboBox.Items.Add(new TimeUnits(ObsaTo.Types.CVTimeUnits.cvUnit1600ns));
			m_units_comboBox.Items.Add(new TimeUnits(ObsaTo.Types.CVTimeUnits.cvUnit410us));
			m_units_comboBox.Items.Add(new TimeUnits(ObsaTo.Types.CVTimeUnits.cvUnit104ms));
			// The four units appear from the smallest to the largest, and cvUnit25ns is the
			// default until Load reads the board.
			m_units_comboBox.SelectedIndex = 0;
			this.m_start_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvManualSW, "Manual_SW"));
			this.m_start_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInput0, "Input_0"));
			this.m_start_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInput1, "Input_1"));
			this.m_start_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvCoincidence, "Coincidence"));
			// Manual_SW is at index 0, so once the form is loaded the Start button begins enabled
			// unless the board reports another start source.
			this.m_start_comboBox.SelectedIndex = 0;

		}
		#endregion //Constructor

		#region Resources release

		/// <summary>
		/// Dispose
		/// </summary>
		/// <param name="disposing">
		/// True to release both managed and unmanaged resources; false to release only unmanaged resources.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion //Resources release

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PulserSettingsForm));
			this.m_statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.m_last_error_statusBarPanel = new System.Windows.Forms.StatusBarPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_close_button = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label7 = new System.Windows.Forms.Label();
			this.m_pulse_number_textBox = new System.Windows.Forms.TextBox();
			this.m_stop_comboBox = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.m_start_comboBox = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.m_width_textBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.m_period_textBox = new System.Windows.Forms.TextBox();
			this.m_units_comboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.m_apply_button = new System.Windows.Forms.Button();
			this.m_pulser_select_comboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_IRQ_panel = new System.Windows.Forms.Panel();
			this.m_output_comboBox = new System.Windows.Forms.ComboBox();
			this.label8 = new System.Windows.Forms.Label();
			this.m_stop_button = new System.Windows.Forms.Button();
			this.m_start_button = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_last_error_statusBarPanel)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.m_IRQ_panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_statusBar
			// 
			this.m_statusBar.Location = new System.Drawing.Point(0, 290);
			this.m_statusBar.Name = "m_statusBar";
			this.m_statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																						   this.statusBarPanel1,
																						   this.m_last_error_statusBarPanel});
			this.m_statusBar.ShowPanels = true;
			this.m_statusBar.Size = new System.Drawing.Size(482, 22);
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
			this.m_last_error_statusBarPanel.Width = 422;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.WhiteSmoke;
			this.panel1.Controls.Add(this.m_close_button);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
			this.panel1.Location = new System.Drawing.Point(394, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(88, 290);
			this.panel1.TabIndex = 3;
			// 
			// m_close_button
			// 
			this.m_close_button.BackColor = System.Drawing.Color.LightGray;
			this.m_close_button.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_close_button.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.m_close_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_close_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_close_button.Location = new System.Drawing.Point(8, 16);
			this.m_close_button.Name = "m_close_button";
			this.m_close_button.TabIndex = 0;
			this.m_close_button.Text = "Close";
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.Color.AliceBlue;
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.label7);
			this.panel2.Controls.Add(this.m_pulse_number_textBox);
			this.panel2.Controls.Add(this.m_stop_comboBox);
			this.panel2.Controls.Add(this.label5);
			this.panel2.Controls.Add(this.m_start_comboBox);
			this.panel2.Controls.Add(this.label6);
			this.panel2.Controls.Add(this.label3);
			this.panel2.Controls.Add(this.m_width_textBox);
			this.panel2.Controls.Add(this.label4);
			this.panel2.Controls.Add(this.m_period_textBox);
			this.panel2.Controls.Add(this.m_units_comboBox);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.m_apply_button);
			this.panel2.Controls.Add(this.m_pulser_select_comboBox);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Location = new System.Drawing.Point(8, 8);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(376, 208);
			this.panel2.TabIndex = 0;
			// 
			// label7
			// 
			this.label7.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label7.Location = new System.Drawing.Point(8, 152);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(120, 23);
			this.label7.TabIndex = 12;
			this.label7.Text = "Pulse N°:";
			this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_pulse_number_textBox
			// 
			this.m_pulse_number_textBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_pulse_number_textBox.Location = new System.Drawing.Point(8, 176);
			this.m_pulse_number_textBox.Name = "m_pulse_number_textBox";
			this.m_pulse_number_textBox.Size = new System.Drawing.Size(120, 21);
			this.m_pulse_number_textBox.TabIndex = 13;
			this.m_pulse_number_textBox.Text = "";
			// 
			// m_stop_comboBox
			// 
			this.m_stop_comboBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_stop_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_stop_comboBox.Location = new System.Drawing.Point(144, 128);
			this.m_stop_comboBox.Name = "m_stop_comboBox";
			this.m_stop_comboBox.Size = new System.Drawing.Size(120, 21);
			this.m_stop_comboBox.TabIndex = 11;
			this.m_stop_comboBox.SelectedIndexChanged += new System.EventHandler(this.m_stop_comboBox_SelectedIndexChanged);
			// 
			// label5
			// 
			this.label5.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label5.Location = new System.Drawing.Point(144, 104);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(120, 23);
			this.label5.TabIndex = 10;
			this.label5.Text = "Stop:";
			this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_start_comboBox
			// 
			this.m_start_comboBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_start_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_start_comboBox.Location = new System.Drawing.Point(8, 128);
			this.m_start_comboBox.Name = "m_start_comboBox";
			this.m_start_comboBox.Size = new System.Drawing.Size(120, 21);
			this.m_start_comboBox.TabIndex = 9;
			this.m_start_comboBox.SelectedIndexChanged += new System.EventHandler(this.m_start_comboBox_SelectedIndexChanged);
			// 
			// label6
			// 
			this.label6.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label6.Location = new System.Drawing.Point(8, 104);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(120, 23);
			this.label6.TabIndex = 8;
			this.label6.Text = "Start:";
			this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.Location = new System.Drawing.Point(144, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(120, 23);
			this.label3.TabIndex = 6;
			this.label3.Text = "Width:";
			this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_width_textBox
			// 
			this.m_width_textBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_width_textBox.Location = new System.Drawing.Point(144, 80);
			this.m_width_textBox.Name = "m_width_textBox";
			this.m_width_textBox.Size = new System.Drawing.Size(120, 21);
			this.m_width_textBox.TabIndex = 7;
			this.m_width_textBox.Text = "";
			// 
			// label4
			// 
			this.label4.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label4.Location = new System.Drawing.Point(8, 56);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(120, 23);
			this.label4.TabIndex = 4;
			this.label4.Text = "Period:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_period_textBox
			// 
			this.m_period_textBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_period_textBox.Location = new System.Drawing.Point(8, 80);
			this.m_period_textBox.Name = "m_period_textBox";
			this.m_period_textBox.Size = new System.Drawing.Size(120, 21);
			this.m_period_textBox.TabIndex = 5;
			this.m_period_textBox.Text = "";
			// 
			// m_units_comboBox
			// 
			this.m_units_comboBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_units_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_units_comboBox.Location = new System.Drawing.Point(144, 32);
			this.m_units_comboBox.Name = "m_units_comboBox";
			this.m_units_comboBox.Size = new System.Drawing.Size(120, 21);
			this.m_units_comboBox.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(144, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Units:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_apply_button
			// 
			this.m_apply_button.BackColor = System.Drawing.Color.LightGray;
			this.m_apply_button.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_apply_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_apply_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_apply_button.Location = new System.Drawing.Point(288, 176);
			this.m_apply_button.Name = "m_apply_button";
			this.m_apply_button.TabIndex = 14;
			this.m_apply_button.Text = "Apply";
			this.m_apply_button.Click += new System.EventHandler(this.m_apply_button_Click);
			// 
			// m_pulser_select_comboBox
			// 
			this.m_pulser_select_comboBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_pulser_select_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_pulser_select_comboBox.Location = new System.Drawing.Point(8, 32);
			this.m_pulser_select_comboBox.Name = "m_pulser_select_comboBox";
			this.m_pulser_select_comboBox.Size = new System.Drawing.Size(120, 21);
			this.m_pulser_select_comboBox.TabIndex = 1;
			this.m_pulser_select_comboBox.SelectedIndexChanged += new System.EventHandler(this.m_pulser_select_comboBox_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Pulser select:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_IRQ_panel
			// 
			this.m_IRQ_panel.BackColor = System.Drawing.Color.Beige;
			this.m_IRQ_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_IRQ_panel.Controls.Add(this.m_output_comboBox);
			this.m_IRQ_panel.Controls.Add(this.label8);
			this.m_IRQ_panel.Controls.Add(this.m_stop_button);
			this.m_IRQ_panel.Controls.Add(this.m_start_button);
			this.m_IRQ_panel.Location = new System.Drawing.Point(8, 224);
			this.m_IRQ_panel.Name = "m_IRQ_panel";
			this.m_IRQ_panel.Size = new System.Drawing.Size(376, 56);
			this.m_IRQ_panel.TabIndex = 1;
			// 
			// m_output_comboBox
			// 
			this.m_output_comboBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_output_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_output_comboBox.Location = new System.Drawing.Point(8, 24);
			this.m_output_comboBox.Name = "m_output_comboBox";
			this.m_output_comboBox.Size = new System.Drawing.Size(120, 21);
			this.m_output_comboBox.TabIndex = 1;
			this.m_output_comboBox.SelectedIndexChanged += new System.EventHandler(this.m_output_comboBox_SelectedIndexChanged);
			// 
			// label8
			// 
			this.label8.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label8.Location = new System.Drawing.Point(8, 0);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(120, 23);
			this.label8.TabIndex = 0;
			this.label8.Text = "Output:";
			this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_stop_button
			// 
			this.m_stop_button.BackColor = System.Drawing.Color.LightGray;
			this.m_stop_button.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_stop_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_stop_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_stop_button.Location = new System.Drawing.Point(288, 24);
			this.m_stop_button.Name = "m_stop_button";
			this.m_stop_button.Size = new System.Drawing.Size(80, 23);
			this.m_stop_button.TabIndex = 3;
			this.m_stop_button.Text = "Stop";
			this.m_stop_button.Click += new System.EventHandler(this.m_stop_button_Click);
			// 
			// m_start_button
			// 
			this.m_start_button.BackColor = System.Drawing.Color.LightGray;
			this.m_start_button.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_start_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_start_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_start_button.Location = new System.Drawing.Point(192, 24);
			this.m_start_button.Name = "m_start_button";
			this.m_start_button.Size = new System.Drawing.Size(80, 23);
			this.m_start_button.TabIndex = 2;
			this.m_start_button.Text = "Start";
			this.m_start_button.Click += new System.EventHandler(this.m_start_button_Click);
			// 
			// PulserSettingsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(482, 312);
			this.Controls.Add(this.m_IRQ_panel);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.m_statusBar);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PulserSettingsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "I/O settings- Pulser";
			this.Load += new System.EventHandler(this.PulserSettingsForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_last_error_statusBarPanel)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.m_IRQ_panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion //Windows Form Designer generated code

		#region Update pulser settings

		/// <summary>
		/// Update the form fields from the board
		/// </summary>
		private void UpdateFromBoard()
		{
			// The locals need starting values because C# requires a variable to be definitely
			// assigned before it is passed by ref. GetPulserConf then fills them for the pulser in
			// the single pulser item.
			byte period=0;
			byte width=0;
			ObsaTo.Types.CVTimeUnits time_unit=ObsaTo.Types.CVTimeUnits.cvUnit25ns;
			byte pulse_number=0;
            ObsaTo.Types.CVIOSources start_source = ObsaTo.Types.CVIOSources.cvInput0;
            ObsaTo.Types.CVIOSources stop_source = ObsaTo.Types.CVIOSources.cvInput0;


            Globals.LibWrapper.GetPulserConf(((PulserSelect)m_pulser_select_comboBox.SelectedItem).m_pulser_select, ref period, ref width, ref time_unit,
                ref pulse_number, ref start_source, ref stop_source);

            m_period_textBox.Text = period.ToString();
			m_width_textBox.Text=width.ToString();
			m_pulse_number_textBox.Text = pulse_number.ToString();
			// Each combo selection is made with a new wrapper object, so it can only pick an entry
			// that the wrapper type's equality treats as equal to a listed one.
			m_units_comboBox.SelectedItem = new TimeUnits(time_unit);
			m_start_comboBox.SelectedItem = new IOSource(start_source);
			m_stop_comboBox.SelectedItem = new IOSource(stop_source);
			
		}
		#endregion //Update pulser settings

		#region Event handlers

		/// <summary>
		/// Form's Load event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PulserSettingsForm_Load(object sender, System.EventArgs e)
		{
			// This handler runs once when the form is first shown.
			try
			{
				UpdateFromBoard();
			}
			catch(ObsaTo.Exception.ObsaToDotNetWrapperException ex)
			{
				Globals.ShowException(ex);
			}
			catch(System.Exception ex)
			{
				Globals.ShowException(ex);
			}
			finally
			{
				// The finally block runs even when reading the board fails. The form is then still
				// marked loaded and the buttons follow the current selections, while the last
				// error shows what went wrong.
				UpdateStatusBarLastError();
				m_loaded = true;
				EnableStartStopControls();
			}
		}

		/// <summary>
		/// Update status bar last error
		/// </summary>
		private void UpdateStatusBarLastError()
		{
            // The panel shows the OK icon when the wrapper's last error is cvSuccess and the ERROR
            // icon for any other code. The wrapper's error string becomes the panel text.
            m_statusBar.Panels[(int)StsPanels.LAST_ERROR].Icon = (Globals.LibWrapper.LastError == ObsaTo.Types.CVErrorCodes.cvSuccess)
                ? Globals.StsIcons[(int)Globals.StsIconsEnum.OK] : Globals.StsIcons[(int)Globals.StsIconsEnum.ERROR];
			m_statusBar.Panels[(int)StsPanels.LAST_ERROR].Text = Globals.LibWrapper.LastErrorString;
			// The LAST_ERROR request type tells the listener to refresh only its last-error
			// display.
			OnUpdateStatusBarRequest(new UpdateStatusRequestEventArgs(UpdateStatusRequestEventArgs.RequestType.LAST_ERROR));
		}

		/// <summary>
		/// Start button click event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_start_button_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The Start button is enabled only when the start source is Manual_SW, so this
				// starts the pulser by software.
				Globals.LibWrapper.StartPulser(((PulserSelect)(m_pulser_select_comboBox.SelectedItem)).m_pulser_select);
			}
			catch(ObsaTo.Exception.ObsaToDotNetWrapperException ex)
			{
				Globals.ShowException(ex);
			}
			catch(System.Exception ex)
			{
				Globals.ShowException(ex);
			}
			finally
			{
				UpdateStatusBarLastError();
			}
		}

		/// <summary>
		/// Stop button click event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_stop_button_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The Stop button is enabled only when the stop source is Software (cvManualSW).
				Globals.LibWrapper.StopPulser(((PulserSelect)(m_pulser_select_comboBox.SelectedItem)).m_pulser_select);
			}
			catch(ObsaTo.Exception.ObsaToDotNetWrapperException ex)
			{
				Globals.ShowException(ex);
			}
			catch(System.Exception ex)
			{
				Globals.ShowException(ex);
			}
			finally
			{
				UpdateStatusBarLastError();
			}
		
		}

		/// <summary>
		/// Output selection change event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_output_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				ObsaTo.Types.CVLEDPolarity led_polarity=ObsaTo.Types.CVLEDPolarity.cvActiveHigh;
				ObsaTo.Types.CVIOPolarity polarity=ObsaTo.Types.CVIOPolarity.cvDirect;
				ObsaTo.Types.CVIOSources output_source=ObsaTo.Types.CVIOSources.cvInput0;
				// The current polarity and LED polarity are read first and written back unchanged,
				// so only the output source changes to cvPulserA. That is the one pulser value
				// (cvMiscSignals): outputs 0 and 1 follow pulser A, outputs 2 and 3 pulser B.
				Globals.LibWrapper.GetOutputConf(((OutputSelect)(m_output_comboBox.SelectedItem)).m_output_select, ref polarity, ref led_polarity, ref output_source);
				// The output read back from the board is ignored. The source passed back is always
				// cvPulserA, whichever output is selected.
				Globals.LibWrapper.SetOutputConf(((OutputSelect)(m_output_comboBox.SelectedItem)).m_output_select, polarity, led_polarity, ObsaTo.Types.CVIOSources.cvPulserA);
			}
			catch(ObsaTo.Exception.ObsaToDotNetWrapperException ex)
			{
				Globals.ShowException(ex);
			}
			catch(System.Exception ex)
			{
				Globals.ShowException(ex);
			}
			finally
			{
				UpdateStatusBarLastError();
			}
		}

		/// <summary>
		/// Pulser select comboBox selection change event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_pulser_select_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			try
			{
				// This check skips the board read for the selection made in the constructor. The
				// finally block still refreshes the last-error panel.
				if(!m_loaded) return;
				UpdateFromBoard();
			}
			catch(ObsaTo.Exception.ObsaToDotNetWrapperException ex)
			{
				Globals.ShowException(ex);
			}
			catch(System.Exception ex)
			{
				Globals.ShowException(ex);
			}
			finally
			{
				UpdateStatusBarLastError();
			}
		}

		#region Mask as TTL#
		/// <summary>
		/// Stop selection change event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_stop_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the stop source only changes whether the Stop button is enabled, and
			// nothing is written to the board until Apply.
			EnableStartStopControls();
		}

		/// <summary>
		/// Start button selection change event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_start_comboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Changing the start source likewise only changes whether the Start button is enabled.
			EnableStartStopControls();
		}
		#endregion //Mask as TTL

		/// <summary>
		/// Enable disable start stop controls according to the I/O sources selected
		/// </summary>
		private void EnableStartStopControls()
		{
			try
			{
				// Before Load finishes, the buttons keep their designer state. This also guards
				// the casts below while the lists are still being filled.
				if(!m_loaded) return;
                m_start_button.Enabled = (((IOSource)(m_start_comboBox.SelectedItem)).m_io_source == ObsaTo.Types.CVIOSources.cvManualSW);
                m_stop_button.Enabled = (((IOSource)(m_stop_comboBox.SelectedItem)).m_io_source == ObsaTo.Types.CVIOSources.cvManualSW);
			}
			catch(ObsaTo.Exception.ObsaToDotNetWrapperException ex)
			{
				Globals.ShowException(ex);
			}
			catch(System.Exception ex)
			{
				Globals.ShowException(ex);
			}
		}

		/// <summary>
		/// Convert m_period_textBox.Text to a byte
		/// </summary>
		private bool IsPeriodValid
		{
			get
			{
				try
				{
					// The text is parsed as base-10 digits after trimming, and the value must be 0
					// to 255. For example, " 42 " gives 42, while "300", "-1", "abc" and an empty
					// box throw, so the getter returns false.
					m_period = Convert.ToByte(m_period_textBox.Text.Trim(), 10);
					return true;
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Convert m_width_textBox.Text to a byte
		/// </summary>
		private bool IsWidthValid
		{
			get
			{
				try
				{
					// Same rule as the period. A valid value is stored in m_width for the Apply
					// handler.
					m_width = Convert.ToByte(m_width_textBox.Text.Trim(), 10);
					return true;
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Convert m_pulse_number_textBox.Text to a byte
		/// </summary>
		private bool IsPulseNumberValid
		{
			get
			{
				try
				{
					// Same rule as the period: decimal 0 to 255 after trimming, stored in
					// m_pulse_number.
					m_pulse_number = Convert.ToByte(m_pulse_number_textBox.Text.Trim(), 10);
					return true;
				}
				catch
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Apply button click event handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void m_apply_button_Click(object sender, System.EventArgs e)
		{
			// The checks run in the order period, pulse number, width. The first failure shows a
			// message, focuses that box and returns without writing to the board. Fields parsed
			// before the failure keep their new values.
			if(!IsPeriodValid)
			{
				MessageBox.Show(this, "Please insert a valid period !", this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				m_period_textBox.Focus();
				return;
			}
			if(!IsPulseNumberValid)
			{
				MessageBox.Show(this, "Please insert a valid pulser number !", this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				m_pulse_number_textBox.Focus();
				return;
			}
			if(!IsWidthValid)
			{
				MessageBox.Show(this, "Please insert a valid width !", this.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				m_width_textBox.Focus();
				return;
			}
			try
			{
				// All seven settings are written in one call, using the byte fields just set by
				// the checks above.
				Globals.LibWrapper.SetPulserConf(((PulserSelect)(m_pulser_select_comboBox.SelectedItem)).m_pulser_select, m_period, 
					m_width, ((TimeUnits)(m_units_comboBox.SelectedItem)).m_time_units, m_pulse_number, ((IOSource)(m_start_comboBox.SelectedItem)).m_io_source, 
					((IOSource)(m_stop_comboBox.SelectedItem)).m_io_source);
			}
			catch(ObsaTo.Exception.ObsaToDotNetWrapperException ex)
			{
				Globals.ShowException(ex);
			}
			catch(System.Exception ex)
			{
				Globals.ShowException(ex);
			}
			finally
			{
				// The status bar is refreshed only when the write was attempted. A failed input
				// check returns before the try block, so it leaves the status bar as it was.
				UpdateStatusBarLastError();
			}
		}
		#endregion //Event handlers
	}
}
