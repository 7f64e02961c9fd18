/*
 * Opens the board through Globals.LibWrapper when the window loads and ends the session when it
 * closes. Between those two points, each Settings menu item builds a new dialog for one input,
 * output, pulser or other board function and shows it modally. Dialogs raise
 * UpdateStatusBarRequest through ICommons, and the form turns each request's flags into icons and
 * text on the communication and last-error panels.
 */
using System;
using System.Windows.Forms;

namespace VelteNia
{
    /// <summary>
    /// Main window: opens the board on load and closes it on exit, opens each settings dialog
    /// modally and shows in its status bar what the dialogs ask for through ICommons.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.MainMenu m_mainMenu;
        private System.Windows.Forms.StatusBar m_statusBar;
        private System.Windows.Forms.StatusBarPanel statusBarPanel1;
        private System.Windows.Forms.StatusBarPanel m_comm_statusBarPanel;
        private System.Windows.Forms.StatusBarPanel m_last_error_statusBarPanel;

        public MainForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.m_mainMenu = new System.Windows.Forms.MainMenu();
            this.m_statusBar = new System.Windows.Forms.StatusBar();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.m_comm_statusBarPanel = new System.Windows.Forms.StatusBarPanel();
            this.m_last_error_statusBarPanel = new System.Windows.Forms.StatusBarPanel();
            // 
            // m_mainMenu
            // 
            this.m_mainMenu.MenuItems.Add(new MenuItem("&Settings", new MenuItem[] {
                new MenuItem("&Display...", (s, e) => OpenDialog(new DisplaySettingsForm())),
                new MenuItem("-"),
                new MenuItem("Input &0...", (s, e) => OpenDialog(new InputSettingsForm(ObsaTo.Types.CVInputSelect.cvInput0))),
                new MenuItem("Input &1...", (s, e) => OpenDialog(new InputSettingsForm(ObsaTo.Types.CVInputSelect.cvInput1))),
                new MenuItem("&Outputs", new MenuItem[] {
                    new MenuItem("NIM O1...", (s, e) => OpenDialog(new OutputSettingsForm(ObsaTo.Types.CVOutputSelect.cvV1718_NIM_O1))),
                    new MenuItem("NIM O2...", (s, e) => OpenDialog(new OutputSettingsForm(ObsaTo.Types.CVOutputSelect.cvV1718_NIM_O2))),
                    new MenuItem("NIM O3...", (s, e) => OpenDialog(new OutputSettingsForm(ObsaTo.Types.CVOutputSelect.cvV1718_NIM_O3))),
                    new MenuItem("NIM O4...", (s, e) => OpenDialog(new OutputSettingsForm(ObsaTo.Types.CVOutputSelect.cvV1718_NIM_O4))),
                    new MenuItem("ECL O5...", (s, e) => OpenDialog(new OutputSettingsForm(ObsaTo.Types.CVOutputSelect.cvV1718_ECL_O5)))}),
                new MenuItem("-"),
                new MenuItem("Pulser &A...", (s, e) => OpenDialog(new PulserSettingsForm(ObsaTo.Types.CVPulserSelect.cvPulserA))),
                new MenuItem("Pulser &B...", (s, e) => OpenDialog(new PulserSettingsForm(ObsaTo.Types.CVPulserSelect.cvPulserB))),
                new MenuItem("S&caler...", (s, e) => OpenDialog(new ScalerSettingsForm())),
                new MenuItem("&Location monitor...", (s, e) => OpenDialog(new LocationMonitorSettingsForm()))}));
            // 
            // m_statusBar
            // 
            this.m_statusBar.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                this.statusBarPanel1,
                this.m_comm_statusBarPanel,
                this.m_last_error_statusBarPanel});
            this.m_statusBar.ShowPanels = true;
            this.m_statusBar.SizingGrip = false;
            this.statusBarPanel1.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.statusBarPanel1.Text = "Status";
            this.statusBarPanel1.Width = 60;
            this.m_comm_statusBarPanel.ToolTipText = "Communication";
            this.m_comm_statusBarPanel.Width = 24;
            this.m_last_error_statusBarPanel.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            // 
            // MainForm
            // 
            this.ClientSize = new System.Drawing.Size(482, 120);
            this.Controls.Add(this.m_statusBar);
            this.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.Menu = this.m_mainMenu;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "VelteNia - VME bridge I/O settings";
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Closed += new System.EventHandler(this.MainForm_Closed);
        }

        /// <summary>
        /// The values index m_statusBar.Panels, so their order must match the order the panels are
        /// added in InitializeComponent.
        /// </summary>
        private enum StsPanels { STATUS, COMUNICATION, LAST_ERROR };

        private void MainForm_Load(object sender, System.EventArgs e)
        {
            try
            {
                Globals.LibWrapper.Init(Globals.LibWrapper.BoardType, Globals.LibWrapper.Link, Globals.LibWrapper.BoardNumber);
            }
            catch (Exception exc)
            {
                // The failure is shown rather than rethrown, so the window still opens with the
                // board closed.
                Globals.ShowException(exc);
            }
            finally
            {
                // Runs in finally, so the last-error panel shows why Init failed as well as when
                // it succeeded.
                UpdateStatusBar(UpdateStatusRequestEventArgs.RequestType.LAST_ERROR | UpdateStatusRequestEventArgs.RequestType.COMUNICATION_OFF);
            }
        }

        private void MainForm_Closed(object sender, System.EventArgs e)
        {
            try
            {
                Globals.LibWrapper.End();
            }
            catch (Exception exc)
            {
                Globals.ShowException(exc);
            }
        }

        /// <summary>
        /// The dialogs' Close buttons set DialogResult, which ends only a modal dialog.
        /// </summary>
        private void OpenDialog(Form dialog)
        {
            // Closing a modal dialog hides it without disposing it, so using disposes it once
            // ShowDialog returns. The cast throws InvalidCastException for a form that does not
            // implement ICommons.
            using (dialog)
            {
                ((ICommons)dialog).UpdateStatusBarRequest += new UpdateStatusRequestEventHandler(Dialog_UpdateStatusBarRequest);
                dialog.ShowDialog(this);
            }
        }

        private void Dialog_UpdateStatusBarRequest(object sender, UpdateStatusRequestEventArgs e)
        {
            UpdateStatusBar(e.Request);
        }

        private void UpdateStatusBar(UpdateStatusRequestEventArgs.RequestType request)
        {
            // Flags combine. If both COMUNICATION_ON and COMUNICATION_OFF are set, OFF is applied
            // last and wins.
            if ((request & UpdateStatusRequestEventArgs.RequestType.LAST_ERROR) != 0)
            {
                m_statusBar.Panels[(int)StsPanels.LAST_ERROR].Icon = (Globals.LibWrapper.LastError == ObsaTo.Types.CVErrorCodes.cvSuccess)
                    ? Globals.StsIcons[(int)Globals.StsIconsEnum.OK] : Globals.StsIcons[(int)Globals.StsIconsEnum.ERROR];
                m_statusBar.Panels[(int)StsPanels.LAST_ERROR].Text = Globals.LibWrapper.LastErrorString;
            }
            if ((request & UpdateStatusRequestEventArgs.RequestType.COMUNICATION_ON) != 0)
            {
                m_statusBar.Panels[(int)StsPanels.COMUNICATION].Icon = Globals.StsIcons[(int)Globals.StsIconsEnum.COMUNICATION_ON];
            }
            if ((request & UpdateStatusRequestEventArgs.RequestType.COMUNICATION_OFF) != 0)
            {
                m_statusBar.Panels[(int)StsPanels.COMUNICATION].Icon = Globals.StsIcons[(int)Globals.StsIconsEnum.COMUNICATION_OFF];
            }
        }
    }
}
