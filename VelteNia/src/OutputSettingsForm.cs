/*
 * Shows a modal-style dialog that reads and writes the configuration of one board output through
 * Globals.LibWrapper. The constructor fixes the output to a single entry and fills four source
 * choices labelled for that output. On Load, UpdateFromBoard copies the board's polarity and
 * source settings into the controls. Apply writes the on-screen choices back. Clear, Set and Pulse
 * drive the output's register bit directly. Every handler that calls the library finishes in
 * UpdateStatusBarLastError, which shows the library's last error and raises UpdateStatusBarRequest
 * so the owner can refresh too.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VelteNia
{
	/// <summary>
	/// Summary description for OutputSettingsForm.
	/// </summary>
	public class OutputSettingsForm : System.Windows.Forms.Form, ICommons
	{
		private System.Windows.Forms.StatusBar m_statusBar;
		private System.Windows.Forms.StatusBarPanel statusBarPanel1;
		/// <summary>
		/// Written through m_statusBar.Panels[(int)StsPanels.LAST_ERROR] rather than through this
		/// field, so the two must stay the same panel.
		/// </summary>
		private System.Windows.Forms.StatusBarPanel m_last_error_statusBarPanel;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button m_close_button;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton m_IO_polarity_inv_radioButton;
		private System.Windows.Forms.RadioButton m_IO_polarity_dir_radioButton;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.RadioButton m_led_polarity_low_radioButton;
		private System.Windows.Forms.RadioButton m_led_polarity_high_radioButton;
		private System.Windows.Forms.Button m_apply_button;
		private System.Windows.Forms.Label label1;
		/// <summary>
		/// Holds exactly one OutputSelect, which every handler reads through SelectedItem for
		/// either m_output_select or m_output_register_bit.
		/// </summary>
		private System.Windows.Forms.ComboBox m_output_select_comboBox;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Holds the IOSource items added by the constructor; Apply casts SelectedItem to IOSource.
		/// </summary>
		private System.Windows.Forms.ComboBox m_source_comboBox;
		/// <summary>
		/// Groups the Clear, Set and Pulse buttons, which change the output register bit rather
		/// than the stored output configuration.
		/// </summary>
		private System.Windows.Forms.Panel m_IRQ_panel;
		private System.Windows.Forms.Button m_clear_button;
		private System.Windows.Forms.Button m_set_button;
		private System.Windows.Forms.Button m_pulse_button;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#region StsPanels
		/// <summary>
		/// Values index m_statusBar.Panels, so they must follow the order of the AddRange call in
		/// InitializeComponent.
		/// </summary>
		private enum StsPanels
		{
			STATUS     = 0,
			LAST_ERROR = 1,
		}
		#endregion

		/// <summary>
		/// Builds the dialog for one output only. Any output without a case below throws, and the
		/// form is never created.
		/// </summary>
		public OutputSettingsForm(ObsaTo.Types.CVOutputSelect output_select)
		{
			InitializeComponent();

			// The output list holds this single entry, so index 0 is always valid and later
			// handlers can cast SelectedItem without a null check.
			m_output_select_comboBox.Items.Add(new OutputSelect(output_select));
			m_output_select_comboBox.SelectedIndex = 0;

			// Every case adds the same four CVIOSources values in the same order. Only the labels
			// differ per output, so index 0 is always the local-input source.
			switch(output_select)
			{
				case ObsaTo.Types.CVOutputSelect.cvV1718_NIM_O1:
				{
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInSelLocInput,   "DSn"));
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInSelCoinInput,  "Coinc."));
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInSelPulserAOut, "Pulser_A"));
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvDirectOut,       "Software"));
					break;
				}

				case ObsaTo.Types.CVOutputSelect.cvV1718_NIM_O2:
				{
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInSelLocInput,   "AS"));
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInSelCoinInput,  "Coinc."));
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInSelPulserAOut, "Pulser_A"));
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvDirectOut,       "Software"));
					break;
				}
                
				case ObsaTo.Types.CVOutputSelect.cvV1718_NIM_O3:
				{
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInSelLocInput,   "DTACK"));
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInSelCoinInput,  "Coinc."));
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInSelPulserAOut, "Pulser_B"));
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvDirectOut,       "Software"));
					break;
				}

				case ObsaTo.Types.CVOutputSelect.cvV1718_NIM_O4:
				{
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInSelLocInput,   "BERR"));
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInSelCoinInput,  "Coinc."));
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInSelPulserAOut, "Pulser_B"));
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvDirectOut,       "Software"));
					break;
				}
                
				case ObsaTo.Types.CVOutputSelect.cvV1718_ECL_O5:
				{
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInSelLocInput,   "LMON"));
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInSelCoinInput,  "Coinc."));
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvInSelPulserAOut, "EndCounter"));
					m_source_comboBox.Items.Add(new IOSource(ObsaTo.Types.CVIOSources.cvDirectOut,       "Software"));
					break;
				}

				// Any output other than the five listed ends construction here.
				default: throw new Exception(String.Format("Unsupported output select type {0}", output_select));
			}
			// Each case adds four items, so index 0 always exists.
			m_source_comboBox.SelectedIndex = 0;
		}


		/// <summary>
		/// Managed components are released only when disposing is true. The base Form call runs on
		/// both paths and disposes the child controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(OutputSettingsForm));
			this.m_statusBar = new System.Windows.Forms.StatusBar();
			this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
			this.m_last_error_statusBarPanel = new System.Windows.Forms.StatusBarPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.m_close_button = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.m_source_comboBox = new System.Windows.Forms.ComboBox();
			this.label2 = new System.Windows.Forms.Label();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.m_IO_polarity_inv_radioButton = new System.Windows.Forms.RadioButton();
			this.m_IO_polarity_dir_radioButton = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.m_led_polarity_low_radioButton = new System.Windows.Forms.RadioButton();
			this.m_led_polarity_high_radioButton = new System.Windows.Forms.RadioButton();
			this.m_apply_button = new System.Windows.Forms.Button();
			this.m_output_select_comboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_IRQ_panel = new System.Windows.Forms.Panel();
			this.m_pulse_button = new System.Windows.Forms.Button();
			this.m_set_button = new System.Windows.Forms.Button();
			this.m_clear_button = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.m_last_error_statusBarPanel)).BeginInit();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.m_IRQ_panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_statusBar
			// 
			this.m_statusBar.Location = new System.Drawing.Point(0, 210);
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
			this.panel1.Size = new System.Drawing.Size(88, 210);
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
			this.panel2.Controls.Add(this.m_source_comboBox);
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.groupBox2);
			this.panel2.Controls.Add(this.groupBox1);
			this.panel2.Controls.Add(this.m_apply_button);
			this.panel2.Controls.Add(this.m_output_select_comboBox);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Location = new System.Drawing.Point(8, 8);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(376, 128);
			this.panel2.TabIndex = 0;
			// 
			// m_source_comboBox
			// 
			this.m_source_comboBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_source_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_source_comboBox.Location = new System.Drawing.Point(8, 88);
			this.m_source_comboBox.Name = "m_source_comboBox";
			this.m_source_comboBox.Size = new System.Drawing.Size(120, 21);
			this.m_source_comboBox.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.Location = new System.Drawing.Point(8, 64);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(120, 23);
			this.label2.TabIndex = 2;
			this.label2.Text = "Source:";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.m_IO_polarity_inv_radioButton);
			this.groupBox2.Controls.Add(this.m_IO_polarity_dir_radioButton);
			this.groupBox2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox2.Location = new System.Drawing.Point(136, 8);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(144, 48);
			this.groupBox2.TabIndex = 4;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "I/O Polarity";
			// 
			// m_IO_polarity_inv_radioButton
			// 
			this.m_IO_polarity_inv_radioButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_IO_polarity_inv_radioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_IO_polarity_inv_radioButton.Location = new System.Drawing.Point(80, 24);
			this.m_IO_polarity_inv_radioButton.Name = "m_IO_polarity_inv_radioButton";
			this.m_IO_polarity_inv_radioButton.Size = new System.Drawing.Size(56, 16);
			this.m_IO_polarity_inv_radioButton.TabIndex = 1;
			this.m_IO_polarity_inv_radioButton.Text = "Inv";
			// 
			// m_IO_polarity_dir_radioButton
			// 
			this.m_IO_polarity_dir_radioButton.Checked = true;
			this.m_IO_polarity_dir_radioButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_IO_polarity_dir_radioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_IO_polarity_dir_radioButton.Location = new System.Drawing.Point(8, 24);
			this.m_IO_polarity_dir_radioButton.Name = "m_IO_polarity_dir_radioButton";
			this.m_IO_polarity_dir_radioButton.Size = new System.Drawing.Size(56, 16);
			this.m_IO_polarity_dir_radioButton.TabIndex = 0;
			this.m_IO_polarity_dir_radioButton.TabStop = true;
			this.m_IO_polarity_dir_radioButton.Text = "Dir";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.m_led_polarity_low_radioButton);
			this.groupBox1.Controls.Add(this.m_led_polarity_high_radioButton);
			this.groupBox1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.groupBox1.Location = new System.Drawing.Point(136, 64);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(144, 48);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Led Polarity";
			// 
			// m_led_polarity_low_radioButton
			// 
			this.m_led_polarity_low_radioButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_led_polarity_low_radioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_led_polarity_low_radioButton.Location = new System.Drawing.Point(80, 24);
			this.m_led_polarity_low_radioButton.Name = "m_led_polarity_low_radioButton";
			this.m_led_polarity_low_radioButton.Size = new System.Drawing.Size(56, 16);
			this.m_led_polarity_low_radioButton.TabIndex = 1;
			this.m_led_polarity_low_radioButton.Text = "Low";
			// 
			// m_led_polarity_high_radioButton
			// 
			this.m_led_polarity_high_radioButton.Checked = true;
			this.m_led_polarity_high_radioButton.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_led_polarity_high_radioButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_led_polarity_high_radioButton.Location = new System.Drawing.Point(8, 24);
			this.m_led_polarity_high_radioButton.Name = "m_led_polarity_high_radioButton";
			this.m_led_polarity_high_radioButton.Size = new System.Drawing.Size(56, 16);
			this.m_led_polarity_high_radioButton.TabIndex = 0;
			this.m_led_polarity_high_radioButton.TabStop = true;
			this.m_led_polarity_high_radioButton.Text = "High";
			// 
			// m_apply_button
			// 
			this.m_apply_button.BackColor = System.Drawing.Color.LightGray;
			this.m_apply_button.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_apply_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_apply_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_apply_button.Location = new System.Drawing.Point(288, 88);
			this.m_apply_button.Name = "m_apply_button";
			this.m_apply_button.TabIndex = 6;
			this.m_apply_button.Text = "Apply";
			this.m_apply_button.Click += new System.EventHandler(this.m_apply_button_Click);
			// 
			// m_output_select_comboBox
			// 
			this.m_output_select_comboBox.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_output_select_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_output_select_comboBox.Location = new System.Drawing.Point(8, 32);
			this.m_output_select_comboBox.Name = "m_output_select_comboBox";
			this.m_output_select_comboBox.Size = new System.Drawing.Size(120, 21);
			this.m_output_select_comboBox.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(120, 23);
			this.label1.TabIndex = 0;
			this.label1.Text = "Output select:";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// m_IRQ_panel
			// 
			this.m_IRQ_panel.BackColor = System.Drawing.Color.Beige;
			this.m_IRQ_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.m_IRQ_panel.Controls.Add(this.m_pulse_button);
			this.m_IRQ_panel.Controls.Add(this.m_set_button);
			this.m_IRQ_panel.Controls.Add(this.m_clear_button);
			this.m_IRQ_panel.Location = new System.Drawing.Point(8, 144);
			this.m_IRQ_panel.Name = "m_IRQ_panel";
			this.m_IRQ_panel.Size = new System.Drawing.Size(376, 56);
			this.m_IRQ_panel.TabIndex = 1;
			// 
			// m_pulse_button
			// 
			this.m_pulse_button.BackColor = System.Drawing.Color.LightGray;
			this.m_pulse_button.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_pulse_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_pulse_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_pulse_button.Location = new System.Drawing.Point(200, 16);
			this.m_pulse_button.Name = "m_pulse_button";
			this.m_pulse_button.Size = new System.Drawing.Size(80, 23);
			this.m_pulse_button.TabIndex = 2;
			this.m_pulse_button.Text = "Pulse";
			this.m_pulse_button.Click += new System.EventHandler(this.m_pulse_button_Click);
			// 
			// m_set_button
			// 
			this.m_set_button.BackColor = System.Drawing.Color.LightGray;
			this.m_set_button.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_set_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_set_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_set_button.Location = new System.Drawing.Point(104, 16);
			this.m_set_button.Name = "m_set_button";
			this.m_set_button.Size = new System.Drawing.Size(80, 23);
			this.m_set_button.TabIndex = 1;
			this.m_set_button.Text = "Set";
			this.m_set_button.Click += new System.EventHandler(this.m_set_button_Click);
			// 
			// m_clear_button
			// 
			this.m_clear_button.BackColor = System.Drawing.Color.LightGray;
			this.m_clear_button.Cursor = System.Windows.Forms.Cursors.Hand;
			this.m_clear_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.m_clear_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.m_clear_button.Location = new System.Drawing.Point(8, 16);
			this.m_clear_button.Name = "m_clear_button";
			this.m_clear_button.Size = new System.Drawing.Size(80, 23);
			this.m_clear_button.TabIndex = 0;
			this.m_clear_button.Text = "Clear";
			this.m_clear_button.Click += new System.EventHandler(this.m_clear_button_Click);
			// 
			// OutputSettingsForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(482, 232);
			this.Controls.Add(this.m_IRQ_panel);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.m_statusBar);
			this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OutputSettingsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "I/O settings- Outputs";
			this.Load += new System.EventHandler(this.OutputSettingsForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.m_last_error_statusBarPanel)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.groupBox2.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.m_IRQ_panel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Raised once at the end of every library call made by this dialog, always with the
		/// LAST_ERROR request type.
		/// </summary>
		public event UpdateStatusRequestEventHandler UpdateStatusBarRequest;
		/// <summary>
		/// The null check covers a form that has no subscriber.
		/// </summary>
		protected virtual void OnUpdateStatusBarRequest(UpdateStatusRequestEventArgs e)
		{
			if(UpdateStatusBarRequest != null)
				UpdateStatusBarRequest(this, e);
		}

		/// <summary>
		/// Reads the board state before the dialog is shown, so the controls start from the
		/// hardware settings rather than the designer defaults.
		/// </summary>
		private void OutputSettingsForm_Load(object sender, System.EventArgs e)
		{
			try
			{
				UpdateFromBoard();
			}
			catch(ObsaTo.Exception.ObsaToDotNetWrapperException pe)
			{
				// The specific wrapper clause must stay before the general one, because C# rejects
				// a catch clause that an earlier clause already covers. Both clauses report
				// through Globals.ShowException.
				Globals.ShowException(pe);
			}
			catch(Exception ee)
			{
				Globals.ShowException(ee);
			}
			finally
			{
				// Runs even after an exception, so the status bar always shows the library's last
				// error.
				UpdateStatusBarLastError();
			}
		}

		/// <summary>
		/// Reads the configuration of the single selected output and maps it onto the controls. It
		/// does not catch, so any library exception reaches OutputSettingsForm_Load.
		/// </summary>
		private void UpdateFromBoard()
		{
			// These values only satisfy definite assignment for the ref arguments. GetOutputConf
			// supplies the real ones.
			ObsaTo.Types.CVLEDPolarity ledPolarity = ObsaTo.Types.CVLEDPolarity.cvDirect;
			ObsaTo.Types.CVIOPolarity  ioPolarity  = ObsaTo.Types.CVIOPolarity.cvDirect;
			ObsaTo.Types.CVIOSources   ioSource    = ObsaTo.Types.CVIOSources.cvInSelCoinInput;

			// If this call throws, nothing below runs. The controls then keep Dir and High from
			// the designer and source index 0 from the constructor.
			Globals.LibWrapper.GetOutputConf(((OutputSelect)m_output_select_comboBox.SelectedItem).m_output_select,
				ref ioPolarity, ref ledPolarity, ref ioSource);

			// For example, if ioPolarity comes back as cvInverted, Dir becomes unchecked and the
			// next line checks Inv.
			m_IO_polarity_dir_radioButton.Checked  = (ioPolarity  == ObsaTo.Types.CVIOPolarity.cvDirect);
			// Both radio buttons in the pair are set explicitly rather than relying on the group
			// to uncheck the other.
			m_IO_polarity_inv_radioButton.Checked  = !m_IO_polarity_dir_radioButton.Checked;
			// High maps to cvDirect and Low to cvInverted. m_apply_button_Click uses the same
			// mapping in reverse.
			m_led_polarity_high_radioButton.Checked= (ledPolarity == ObsaTo.Types.CVLEDPolarity.cvDirect);
			// If ledPolarity is cvInverted, or any value other than cvDirect, High is cleared and
			// Low is checked.
			m_led_polarity_low_radioButton.Checked = !m_led_polarity_high_radioButton.Checked;
			// ComboBox finds this fresh IOSource among the items added in the constructor through
			// Equals, not by reference.
			m_source_comboBox.SelectedItem = new IOSource(ioSource);
		}

		/// <summary>
		/// Writes polarity and source for the selected output. Any failure is shown to the user and
		/// still updates the status bar.
		/// </summary>
		private void m_apply_button_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The values are rebuilt from the radio buttons, so Apply writes what is on
				// screen, not what was last read.
				ObsaTo.Types.CVLEDPolarity ledPolarity = (m_led_polarity_high_radioButton.Checked)? 
					ObsaTo.Types.CVLEDPolarity.cvDirect: ObsaTo.Types.CVLEDPolarity.cvInverted;
				// Dir maps to cvDirect and Inv maps to cvInverted. This mirrors the mapping used
				// when reading in UpdateFromBoard.
				ObsaTo.Types.CVIOPolarity  ioPolarity  = (m_IO_polarity_dir_radioButton.Checked)?
					ObsaTo.Types.CVIOPolarity.cvDirect: ObsaTo.Types.CVIOPolarity.cvInverted;

				// The ioPolarity then ledPolarity order matches the ref order of GetOutputConf in
				// UpdateFromBoard. The source comes from the combo's selected IOSource.
				Globals.LibWrapper.SetOutputConf(((OutputSelect)m_output_select_comboBox.SelectedItem).m_output_select, ioPolarity, ledPolarity, 
					((IOSource)m_source_comboBox.SelectedItem).m_io_source);
			}
			catch(ObsaTo.Exception.ObsaToDotNetWrapperException pe)
			{
				Globals.ShowException(pe);
			}
			catch(Exception ee)
			{
				Globals.ShowException(ee);
			}
			finally
			{
				// Runs on success and on failure, so the last-error panel reflects this Apply
				// attempt.
				UpdateStatusBarLastError();
			}
		}

		/// <summary>
		/// Queries LastError and LastErrorString from the wrapper after each call. On an exception
		/// path, it shows whatever error state the library was left in.
		/// </summary>
		private void UpdateStatusBarLastError()
		{
			// The OK icon marks success and the ERROR icon marks any other code.
			m_statusBar.Panels[(int)StsPanels.LAST_ERROR].Icon = (Globals.LibWrapper.LastError == ObsaTo.Types.CVErrorCodes.cvSuccess)? 
				Globals.StsIcons[(int)Globals.StsIconsEnum.OK] : Globals.StsIcons[(int)Globals.StsIconsEnum.ERROR];
			// The icon and the text are read in two separate wrapper queries. The panel index
			// comes from StsPanels, so that enum must match the AddRange order.
			m_statusBar.Panels[(int)StsPanels.LAST_ERROR].Text = Globals.LibWrapper.LastErrorString;
			// Lets the owner refresh its own status after this dialog has touched the library.
			OnUpdateStatusBarRequest(new UpdateStatusRequestEventArgs(UpdateStatusRequestEventArgs.RequestType.LAST_ERROR));
		}

		/// <summary>
		/// Clears only this output's register bit and leaves polarity and source untouched. Apply
		/// is not needed first.
		/// </summary>
		private void m_clear_button_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The register bit is narrowed to ushort for the call. Set and Pulse below use the
				// same bit.
				Globals.LibWrapper.ClearOutputRegister((ushort)((OutputSelect)m_output_select_comboBox.SelectedItem).m_output_register_bit);
			}
			catch(ObsaTo.Exception.ObsaToDotNetWrapperException pe)
			{
				Globals.ShowException(pe);
			}
			catch(Exception ee)
			{
				Globals.ShowException(ee);
			}
			finally
			{
				UpdateStatusBarLastError();
			}

		}

		/// <summary>
		/// Sets the same register bit that Clear clears. Errors are reported the same way as in
		/// Clear.
		/// </summary>
		private void m_set_button_Click(object sender, System.EventArgs e)
		{
			try
			{
				Globals.LibWrapper.SetOutputRegister((ushort)((OutputSelect)m_output_select_comboBox.SelectedItem).m_output_register_bit);
			}
			catch(ObsaTo.Exception.ObsaToDotNetWrapperException pe)
			{
				Globals.ShowException(pe);
			}
			catch(Exception ee)
			{
				Globals.ShowException(ee);
			}
			finally
			{
				UpdateStatusBarLastError();
			}
		}

		/// <summary>
		/// Pulses the same register bit through the library. As with Set and Clear, the status bar
		/// updates whether or not the call succeeds.
		/// </summary>
		private void m_pulse_button_Click(object sender, System.EventArgs e)
		{
			try
			{
				Globals.LibWrapper.PulseOutputRegister((ushort)((OutputSelect)m_output_select_comboBox.SelectedItem).m_output_register_bit);
			}
			catch(ObsaTo.Exception.ObsaToDotNetWrapperException pe)
			{
				Globals.ShowException(pe);
			}
			catch(Exception ee)
			{
				Globals.ShowException(ee);
			}
			finally
			{
				UpdateStatusBarLastError();
			}
		}
	}
}
