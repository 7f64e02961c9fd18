/*
 * A modal settings dialog for one board input, whose selection comes from the constructor and sits
 * as the single item of the combo box. Every board call reads its target input from that combo
 * box's SelectedItem. Load runs UpdateFromBoard to fill two radio-button pairs. Apply sends those
 * pairs back through SetInputConf, and Read samples the input register and shows the input's bit.
 * Each path catches failures, shows them through Globals.ShowException, and then runs
 * UpdateStatusBarLastError in finally, so the library's latest error code reaches this form and
 * any subscriber.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace VelteNia
{
  /// <summary>
  /// Dialog for one input. It reads the input's polarities on Load, writes them on Apply and
  /// reports each library result through the status bar.
  /// </summary>
  public class InputSettingsForm : System.Windows.Forms.Form, ICommons
  {
    #region Classes

    #endregion

    #region Constants

    #endregion

    #region Enums

    private enum StsPanels
    {
      /// <summary>
      /// STATUS names the fixed "Status" label panel; the code here only writes to LAST_ERROR.
      /// </summary>
      STATUS = 0,
      LAST_ERROR = 1
    }

    #endregion

    #region Members

    #endregion

    #region Windows controls

    private System.Windows.Forms.StatusBar m_statusBar;
    private System.Windows.Forms.StatusBarPanel statusBarPanel1;
    private System.Windows.Forms.StatusBarPanel m_last_error_statusBarPanel;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Button m_close_button;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button m_apply_button;
    /// <summary>
    /// A DropDownList allows no typed text, so SelectedItem is always one of the added InputSelect
    /// items.
    /// </summary>
    private System.Windows.Forms.ComboBox m_input_select_comboBox;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.RadioButton m_led_polarity_high_radioButton;
    private System.Windows.Forms.RadioButton m_led_polarity_low_radioButton;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.RadioButton m_IO_polarity_inv_radioButton;
    private System.Windows.Forms.RadioButton m_IO_polarity_dir_radioButton;
    private System.Windows.Forms.Panel m_IRQ_panel;
    private System.Windows.Forms.Button m_read_button;
    /// <summary>
    /// Read-only for the user; only m_read_button_Click writes its text.
    /// </summary>
    private System.Windows.Forms.TextBox m_read_value_textBox;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

#endregion

    #region Constructor & Destructor

    /// <summary>
    /// Form constructor.
    /// </summary>
    public InputSettingsForm( ObsaTo.Types.CVInputSelect input_select )
    {
      //
      // Required for Windows Form Designer support
      //
      InitializeComponent();
      // The list holds only the input given by the caller. Selecting index 0 gives the
      // SelectedItem casts in UpdateFromBoard and the button handlers an item.
      m_input_select_comboBox.Items.Add( new InputSelect( input_select ) );
      m_input_select_comboBox.SelectedIndex = 0;
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Owned components are released only on an explicit Dispose, while the base call runs in
      // both cases.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InputSettingsForm));
      this.m_statusBar = new System.Windows.Forms.StatusBar();
      this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
      this.m_last_error_statusBarPanel = new System.Windows.Forms.StatusBarPanel();
      this.panel1 = new System.Windows.Forms.Panel();
      this.m_close_button = new System.Windows.Forms.Button();
      this.panel2 = new System.Windows.Forms.Panel();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.m_IO_polarity_inv_radioButton = new System.Windows.Forms.RadioButton();
      this.m_IO_polarity_dir_radioButton = new System.Windows.Forms.RadioButton();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.m_led_polarity_low_radioButton = new System.Windows.Forms.RadioButton();
      this.m_led_polarity_high_radioButton = new System.Windows.Forms.RadioButton();
      this.m_apply_button = new System.Windows.Forms.Button();
      this.m_input_select_comboBox = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.m_IRQ_panel = new System.Windows.Forms.Panel();
      this.m_read_button = new System.Windows.Forms.Button();
      this.m_read_value_textBox = new System.Windows.Forms.TextBox();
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
      this.panel2.Controls.Add(this.groupBox2);
      this.panel2.Controls.Add(this.groupBox1);
      this.panel2.Controls.Add(this.m_apply_button);
      this.panel2.Controls.Add(this.m_input_select_comboBox);
      this.panel2.Controls.Add(this.label1);
      this.panel2.Location = new System.Drawing.Point(8, 8);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(376, 128);
      this.panel2.TabIndex = 0;
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.m_IO_polarity_inv_radioButton);
      this.groupBox2.Controls.Add(this.m_IO_polarity_dir_radioButton);
      this.groupBox2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.groupBox2.Location = new System.Drawing.Point(136, 8);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(144, 48);
      this.groupBox2.TabIndex = 2;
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
      this.groupBox1.TabIndex = 3;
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
      this.m_apply_button.TabIndex = 4;
      this.m_apply_button.Text = "Apply";
      this.m_apply_button.Click += new System.EventHandler(this.m_apply_button_Click);
      // 
      // m_input_select_comboBox
      // 
      this.m_input_select_comboBox.Cursor = System.Windows.Forms.Cursors.Hand;
      this.m_input_select_comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.m_input_select_comboBox.Location = new System.Drawing.Point(8, 32);
      this.m_input_select_comboBox.Name = "m_input_select_comboBox";
      this.m_input_select_comboBox.Size = new System.Drawing.Size(120, 21);
      this.m_input_select_comboBox.TabIndex = 1;
      // 
      // label1
      // 
      this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
      this.label1.Location = new System.Drawing.Point(8, 8);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(120, 23);
      this.label1.TabIndex = 0;
      this.label1.Text = "Input select:";
      this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
      // 
      // m_IRQ_panel
      // 
      this.m_IRQ_panel.BackColor = System.Drawing.Color.Beige;
      this.m_IRQ_panel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.m_IRQ_panel.Controls.Add(this.m_read_button);
      this.m_IRQ_panel.Controls.Add(this.m_read_value_textBox);
      this.m_IRQ_panel.Location = new System.Drawing.Point(8, 144);
      this.m_IRQ_panel.Name = "m_IRQ_panel";
      this.m_IRQ_panel.Size = new System.Drawing.Size(376, 56);
      this.m_IRQ_panel.TabIndex = 1;
      // 
      // m_read_button
      // 
      this.m_read_button.BackColor = System.Drawing.Color.LightGray;
      this.m_read_button.Cursor = System.Windows.Forms.Cursors.Hand;
      this.m_read_button.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.m_read_button.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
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
      // InputSettingsForm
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
      this.Name = "InputSettingsForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "I/O settings- Inputs";
      this.Load += new System.EventHandler(this.InputSettingsForm_Load);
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
   
    #region Interfaces implementation

    #region ICommons

    /// <summary>
    /// Raised after every board call so the owner can refresh its own status display from the
    /// library's last error.
    /// </summary>
    public event UpdateStatusRequestEventHandler UpdateStatusBarRequest;
    protected virtual void OnUpdateStatusBarRequest(UpdateStatusRequestEventArgs e)
    {
      // With no subscriber the event is null, and invoking it would throw NullReferenceException.
      if (UpdateStatusBarRequest != null)
      {
        UpdateStatusBarRequest(this, e);
      }
    }
    #endregion

    #endregion

    #region Event Handlers

    private void InputSettingsForm_Load(object sender, System.EventArgs e)
    {
      try
      {
        UpdateFromBoard();
      }
      catch (ObsaTo.Exception.ObsaToDotNetWrapperException exc)
      {
        // The wrapper-specific catch has to come before the general one, because C# rejects a
        // catch clause that an earlier, broader clause already covers.
        Globals.ShowException(exc);
      }
      catch (Exception exc)
      {
        Globals.ShowException(exc);
      }
      finally
      {
        // This runs on failure too, so the status bar and the main window get the library's last
        // error.
        UpdateStatusBarLastError();
      }
    }

    #endregion

    #region Members implementation

    /// <summary>
    /// Throws on any library failure and leaves the handling to its caller, InputSettingsForm_Load.
    /// </summary>
    private void UpdateFromBoard()
    {
      // These defaults only seed the ref arguments. If GetInputConf throws, the radio buttons
      // below keep their current state.
      ObsaTo.Types.CVLEDPolarity led_polarity = ObsaTo.Types.CVLEDPolarity.cvActiveHigh;
      ObsaTo.Types.CVIOPolarity io_polarity = ObsaTo.Types.CVIOPolarity.cvDirect;
      // The cast relies on the constructor having selected index 0.
      Globals.LibWrapper.GetInputConf( ((InputSelect)m_input_select_comboBox.SelectedItem).m_input_select, ref io_polarity, ref led_polarity );
      // For example, cvInverted leaves Dir unchecked and so Inv checked.
      m_IO_polarity_dir_radioButton.Checked = (io_polarity == ObsaTo.Types.CVIOPolarity.cvDirect);
      // Both buttons of each pair are set, so the form matches the board whichever one was checked
      // before.
      m_IO_polarity_inv_radioButton.Checked = !m_IO_polarity_dir_radioButton.Checked;
      // Any value other than cvActiveHigh shows as Low.
      m_led_polarity_high_radioButton.Checked = (led_polarity == ObsaTo.Types.CVLEDPolarity.cvActiveHigh);
      m_led_polarity_low_radioButton.Checked = !m_led_polarity_high_radioButton.Checked;
    }

    /// <summary>
    /// The icon shows OK only when LastError equals cvSuccess, and ERROR for every other code.
    /// </summary>
    private void UpdateStatusBarLastError()
    {
      // StsPanels values index m_statusBar.Panels, so they must follow the AddRange order in
      // InitializeComponent.
      m_statusBar.Panels[(int)StsPanels.LAST_ERROR].Icon = (Globals.LibWrapper.LastError == ObsaTo.Types.CVErrorCodes.cvSuccess ? Globals.StsIcons[(int)Globals.StsIconsEnum.OK] : Globals.StsIcons[(int)Globals.StsIconsEnum.ERROR]);
      m_statusBar.Panels[(int)StsPanels.LAST_ERROR].Text = Globals.LibWrapper.LastErrorString;
      // Raised after the local panel is set, so listeners see the same error this form shows.
      OnUpdateStatusBarRequest( new UpdateStatusRequestEventArgs( UpdateStatusRequestEventArgs.RequestType.LAST_ERROR ) );
    }
    #endregion

    /// <summary>
    /// Both polarities are sent in one call, even if only one was changed.
    /// </summary>
    private void m_apply_button_Click(object sender, System.EventArgs e)
    {
      try
      {
        // An unchecked High button means Low, since the two buttons in each group box exclude each
        // other.
        ObsaTo.Types.CVLEDPolarity led_polarity = (m_led_polarity_high_radioButton.Checked ? ObsaTo.Types.CVLEDPolarity.cvActiveHigh : ObsaTo.Types.CVLEDPolarity.cvActiveLow);
        ObsaTo.Types.CVIOPolarity io_polarity = (m_IO_polarity_dir_radioButton.Checked ? ObsaTo.Types.CVIOPolarity.cvDirect : ObsaTo.Types.CVIOPolarity.cvInverted);
        Globals.LibWrapper.SetInputConf( ((InputSelect)m_input_select_comboBox.SelectedItem).m_input_select, io_polarity, led_polarity );        
      }
      catch (ObsaTo.Exception.ObsaToDotNetWrapperException exc)
      {
        Globals.ShowException(exc);
      }
      catch (Exception exc)
      {
        Globals.ShowException(exc);
      }
      finally
      {
        UpdateStatusBarLastError();
      }
    }

    private void m_read_button_Click(object sender, System.EventArgs e)
    {
      try
      {
        // Zero only seeds the ref argument that ReadRegister fills.
        uint read_value = 0;
        // The whole input register is read once, and the selected input then takes its own bit
        // from it.
        Globals.LibWrapper.ReadRegister(ObsaTo.Types.CVRegisters.cvInputReg, ref read_value );
        switch( ((InputSelect)m_input_select_comboBox.SelectedItem).m_input_select )
        {
          case ObsaTo.Types.CVInputSelect.cvInput0:
          {
            // Input 0 is bit 0 of the input register, so a register value of 0x3 shows "1".
            m_read_value_textBox.Text = String.Format("{0}",(read_value & 0x1));            
            break;
          }

          // For example, a register value of 0x2 shifts to 0x1 and shows "1", while 0x1 shifts to
          // 0 and shows "0".
          case ObsaTo.Types.CVInputSelect.cvInput1:
          {
            // Input 1 is bit 1, shifted down so that it shows as 0 or 1 like input 0.
            m_read_value_textBox.Text = String.Format("{0}",((read_value >> 1) & 0x1));            
            break;
          }

          // Any input other than 0 or 1 lands here. The general catch below shows the exception,
          // and the status bar still reports the ReadRegister result.
          default:
          {
            // Clear the box before throwing so a value from an earlier read does not stay beside
            // the error.
            m_read_value_textBox.Text = "";
            throw new Exception(String.Format("Unsupported input type {0}", ((InputSelect)m_input_select_comboBox.SelectedItem).m_input_select));
          }
        }
      }
      catch (ObsaTo.Exception.ObsaToDotNetWrapperException exc)
      {
        Globals.ShowException(exc);
      }
      catch (Exception exc)
      {
        Globals.ShowException(exc);
      }
      finally
      {
        UpdateStatusBarLastError();
      }
    }
  }
}
