/*
 * Drives each settings dialog through the main window's Settings menu. Each test checks two
 * things: what the controls show for a board state set up beforehand, and what the board holds
 * after clicks. A test prepares the board through Globals.LibWrapper, then FromMainWindow lets a
 * new MainForm's Load open the session. OpenFromMenu runs the test's checks from a timer inside
 * the dialog's modal loop and closes the dialog with its Close button. Private controls are
 * reached by field name through reflection. Message pumping lets clicks and background reads take
 * effect before each assertion.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Drawing;
using System.Windows.Forms;
using ObsaTo.Types;
using Xunit;

namespace VelteNia.Tests
{
    /// <summary>
    /// The program's jobs, driven through the real forms and their controls under Xvfb, with the
    /// stand-in board open behind Globals.LibWrapper at its power-on state.
    /// </summary>
    public class FormTests : IDisposable
    {
        public FormTests()
        {
            // Whatever the previous test left, the session is opened again if a main window or
            // LibraryTests closed it, since calls on a closed session fail. SystemReset then
            // returns the board to its power-on state.
            if (Globals.LibWrapper.Handle < 0)
                Globals.LibWrapper.Init(Globals.LibWrapper.BoardType, Globals.LibWrapper.Link, Globals.LibWrapper.BoardNumber);
            Globals.LibWrapper.SystemReset();
        }

        public void Dispose()
        {
            // ToArray takes a snapshot first, because disposing a form removes it from
            // Application.OpenForms during enumeration. This also disposes any main window a
            // failed test left open.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                form.Dispose();
        }

        internal static T Get<T>(object form, string name)
        {
            // Reads a private instance field by its exact name. With a misspelt name, GetField
            // returns null and the call throws NullReferenceException; a wrong T throws
            // InvalidCastException.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        private static void Click(object form, string button)
        {
            Get<Button>(form, button).PerformClick();
            // PerformClick runs the Click handlers at once; DoEvents then handles any messages
            // they posted before the caller asserts.
            Application.DoEvents();
        }

        private static void WaitFor(Func<bool> done)
        {
            // Polls up to 500 times with 10 ms sleeps, about five seconds, pumping messages each
            // round so the dialog's timers and updates can run. The final Assert fails the test if
            // done never became true.
            for (int i = 0; i < 500 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(done());
        }

        private static T Shown<T>(T form) where T : Form
        {
            // Show is not modal, so it returns after Load has run; DoEvents lets queued messages
            // finish before the caller inspects the form.
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Opens each dialog from a menu item of the main window and returns it, with its Modal flag
        /// as it was while it showed, after act has run inside it and its Close button closed it.
        /// </summary>
        private static Form OpenFromMenu(MenuItem item, Action<Form> act, out bool modal)
        {
            Form dialog = null;
            bool shown_modal = false;
            // item.PerformClick blocks inside ShowDialog. The dialog's modal loop keeps pumping
            // this timer's ticks, which is how act gets to run inside the dialog.
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Any open form other than the main window is taken as the dialog. Ticks before
                // the dialog exists find none and wait for the next tick.
                dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is MainForm));
                if (dialog == null)
                    return;
                // Stopped before act, because act pumps messages itself and a later tick would
                // otherwise run act again on the same dialog.
                timer.Stop();
                // Read while the dialog is still showing.
                shown_modal = dialog.Modal;
                act(dialog);
                // Close sets DialogResult, which ends ShowDialog and lets PerformClick below
                // return.
                Click(dialog, "m_close_button");
            };
            timer.Start();
            item.PerformClick();
            // By here OpenDialog has disposed the dialog. The reference is still returned so
            // callers can check its type and IsDisposed.
            timer.Dispose();
            modal = shown_modal;
            return dialog;
        }

        private static MenuItem[] MenuItems(MainForm main)
        {
            // Flattens the Settings menu one level, replacing Outputs with its five items and
            // dropping separators. The result is the twelve dialog-opening items in menu order.
            return main.Menu.MenuItems[0].MenuItems.Cast<MenuItem>()
                .SelectMany(i => i.MenuItems.Count > 0 ? i.MenuItems.Cast<MenuItem>() : new[] { i })
                .Where(i => i.Text != "-").ToArray();
        }

        /// <summary>
        /// Starts the main window, which opens the board again with the state that the test gave
        /// it, and runs act inside the dialog that the menu item opens.
        /// </summary>
        private static void FromMainWindow(string item_text, Action<Form> act)
        {
            // Ends the session so that MainForm_Load's Init starts from a closed board that still
            // keeps the state the test set up.
            Globals.LibWrapper.End();
            using (var main = Shown(new MainForm()))
            {
                bool modal;
                // Texts are matched with their access-key ampersands removed; Single fails if no
                // item or more than one matches.
                OpenFromMenu(MenuItems(main).Single(i => i.Text.Replace("&", "") == item_text), act, out modal);
                // Closing the main window ends the session again, so a test that uses the board
                // afterwards must Init it first.
                main.Close();
            }
        }

        [Fact]
        public void MainWindowOpensTheBoardAndEachDialogModally()
        {
            // Starting from a closed session makes the Handle check below show that Load opened
            // it.
            Globals.LibWrapper.End();
            var main = Shown(new MainForm());
            Assert.True(Globals.LibWrapper.Handle >= 0);
            StatusBar bar = Get<StatusBar>(main, "m_statusBar");
            // Panel 2 is the last-error panel and panel 1 the communication panel, in the order
            // MainForm adds them.
            Assert.Equal("success in operation", bar.Panels[2].Text);
            Assert.Same(Globals.StsIcons[(int)Globals.StsIconsEnum.OK], bar.Panels[2].Icon);
            Assert.Same(Globals.StsIcons[(int)Globals.StsIconsEnum.COMUNICATION_OFF], bar.Panels[1].Icon);

            // An empty act closes each dialog at once. Every dialog must have shown modally and be
            // disposed by the time PerformClick returns.
            var opened = MenuItems(main).Select(item =>
            {
                bool modal;
                Form dialog = OpenFromMenu(item, d => { }, out modal);
                Assert.True(modal, item.Text);
                Assert.True(dialog.IsDisposed, item.Text);
                return dialog.GetType().Name;
            }).ToArray();
            Assert.Equal(new[] { "DisplaySettingsForm", "InputSettingsForm", "InputSettingsForm",
                                 "OutputSettingsForm", "OutputSettingsForm", "OutputSettingsForm", "OutputSettingsForm", "OutputSettingsForm",
                                 "PulserSettingsForm", "PulserSettingsForm", "ScalerSettingsForm", "LocationMonitorSettingsForm" }, opened);

            main.Close();
            // Closing the main window ended the session, leaving Handle at -1.
            Assert.Equal(-1, Globals.LibWrapper.Handle);
        }

        [Fact]
        public void DialogRequestsUpdateTheMainStatusBar()
        {
            Globals.LibWrapper.End();
            var main = Shown(new MainForm());
            StatusBar bar = Get<StatusBar>(main, "m_statusBar");
            MenuItem scaler = MenuItems(main).Single(i => i.Text == "S&caler...");
            string error_text = null, loop_text = null;
            Icon error_icon = null, comm_icon = null;
            bool modal;
            OpenFromMenu(scaler, dialog =>
            {
                // A read loop whose reads fail reports LAST_ERROR with COMUNICATION_ON without a
                // message box; STOP ends it with COMUNICATION_OFF.
                Get<CheckBox>(dialog, "m_read_loop_checkBox").CheckState = CheckState.Checked;
                // With the session ended, each loop read fails with cvInvalidParam, the code that
                // calls on a closed session give. The read box therefore shows ??? and the bar
                // gets that error.
                Globals.LibWrapper.End();
                Click(dialog, "m_read_button");
                WaitFor(() => Get<TextBox>(dialog, "m_read_value_textBox").Text == "???");
                // Captured inside act while the loop still runs, because the checks after act see
                // the state after STOP.
                error_text = bar.Panels[2].Text;
                error_icon = bar.Panels[2].Icon;
                comm_icon = bar.Panels[1].Icon;
                // Reopening lets the same running loop recover; its next reads return the 7
                // written to cvScaler1.
                Globals.LibWrapper.Init(Globals.LibWrapper.BoardType, Globals.LibWrapper.Link, Globals.LibWrapper.BoardNumber);
                Globals.LibWrapper.WriteRegister(CVRegisters.cvScaler1, 7);
                WaitFor(() => Get<TextBox>(dialog, "m_read_value_textBox").Text == "7");
                Click(dialog, "m_read_loop_stop_button");
                // Polled, as the COMUNICATION_OFF request may arrive after the click returns.
                WaitFor(() => bar.Panels[1].Icon == Globals.StsIcons[(int)Globals.StsIconsEnum.COMUNICATION_OFF]);
                loop_text = bar.Panels[2].Text;
            }, out modal);
            Assert.Equal("invalid param in function call", error_text);
            Assert.Same(Globals.StsIcons[(int)Globals.StsIconsEnum.ERROR], error_icon);
            Assert.Same(Globals.StsIcons[(int)Globals.StsIconsEnum.COMUNICATION_ON], comm_icon);
            // The successful reads after Init had already set the last-error panel back to success
            // with the OK icon.
            Assert.Equal("success in operation", loop_text);
            Assert.Same(Globals.StsIcons[(int)Globals.StsIconsEnum.OK], bar.Panels[2].Icon);
            main.Close();
        }
        [Fact]
        public void DisplayShowsTheBusLines()
        {
            // Indexes of the four images in m_led_imageList, as the Count check confirms.
            const int GreenOn = 0, GreenOff = 1, RedOn = 2, RedOff = 3;
            // This address-only cycle leaves AS asserted and DTK not, with cvA24_U_DATA's 0x39 on
            // the AM lines.
            Globals.LibWrapper.ADOCycle(0xA0, CVAddressModifier.cvA24_U_DATA);
            FromMainWindow("Display...", dialog =>
            {
                Assert.Equal(4, Get<ImageList>(dialog, "m_led_imageList").Images.Count);
                Assert.Equal("000000A0\n", Get<Label>(dialog, "m_address_label").Text);
                Assert.Equal("00000000\n", Get<Label>(dialog, "m_data_label").Text);
                Assert.Equal(GreenOn, Get<Label>(dialog, "m_AS_label").ImageIndex);
                Assert.Equal(GreenOff, Get<Label>(dialog, "m_DTK_label").ImageIndex);
                Assert.Equal(RedOff, Get<Label>(dialog, "m_BERR_label").ImageIndex);
                // 0x39: AM0, AM3, AM4 and AM5
                Assert.Equal(new[] { RedOn, RedOff, RedOff, RedOn, RedOn, RedOn },
                             Enumerable.Range(0, 6).Select(i => Get<Label>(dialog, "m_AM" + i + "_label").ImageIndex));
                Assert.All(Enumerable.Range(1, 7), i => Assert.Equal(RedOff, Get<Label>(dialog, "m_IRQ" + i + "_label").ImageIndex));

                // Made while the dialog is open, so only Refresh can show it. cvA16_U is 0x29,
                // which clears AM4, and this cycle asserts DTK; the address shows as eight hex
                // digits.
                Globals.LibWrapper.ADOHCycle(0x12345678, CVAddressModifier.cvA16_U);
                Click(dialog, "m_refresh_button");
                Assert.Equal("12345678\n", Get<Label>(dialog, "m_address_label").Text);
                Assert.Equal(GreenOn, Get<Label>(dialog, "m_DTK_label").ImageIndex);
                Assert.Equal(RedOff, Get<Label>(dialog, "m_AM4_label").ImageIndex);
            });
        }

        [Fact]
        public void InputShowsAppliesAndReadsItsBit()
        {
            // Input 1 is set inverted with an active-low LED. Input register value 0x2 sets bit 1
            // and leaves bit 0 clear, so Input 1 reads 1 and Input 0 reads 0.
            Globals.LibWrapper.SetInputConf(CVInputSelect.cvInput1, CVIOPolarity.cvInverted, CVLEDPolarity.cvActiveLow);
            Globals.LibWrapper.WriteRegister(CVRegisters.cvInputReg, 0x2);
            FromMainWindow("Input 1...", dialog =>
            {
                Assert.True(Get<RadioButton>(dialog, "m_IO_polarity_inv_radioButton").Checked);
                Assert.True(Get<RadioButton>(dialog, "m_led_polarity_low_radioButton").Checked);
                Click(dialog, "m_read_button");
                Assert.Equal("1", Get<TextBox>(dialog, "m_read_value_textBox").Text);

                Get<RadioButton>(dialog, "m_IO_polarity_dir_radioButton").Checked = true;
                Get<RadioButton>(dialog, "m_led_polarity_high_radioButton").Checked = true;
                Click(dialog, "m_apply_button");
                // GetInputConf is called with the opposite values preset, so a call that left the
                // refs unchanged would fail the checks.
                var pol = CVIOPolarity.cvInverted;
                var led = CVLEDPolarity.cvActiveLow;
                Globals.LibWrapper.GetInputConf(CVInputSelect.cvInput1, ref pol, ref led);
                Assert.Equal(CVIOPolarity.cvDirect, pol);
                Assert.Equal(CVLEDPolarity.cvActiveHigh, led);
            });
            FromMainWindow("Input 0...", dialog =>
            {
                Click(dialog, "m_read_button");
                Assert.Equal("0", Get<TextBox>(dialog, "m_read_value_textBox").Text);
            });
        }

        [Fact]
        public void OutputShowsAppliesAndDrivesItsBit()
        {
            // The NIM O3 item opens cvOutput2; that output's cvMiscSignals source shows as
            // Pulser_B in the source list.
            Globals.LibWrapper.SetOutputConf(CVOutputSelect.cvOutput2, CVIOPolarity.cvInverted, CVLEDPolarity.cvActiveLow, CVIOSources.cvMiscSignals);
            FromMainWindow("NIM O3...", dialog =>
            {
                Assert.True(Get<RadioButton>(dialog, "m_IO_polarity_inv_radioButton").Checked);
                Assert.True(Get<RadioButton>(dialog, "m_led_polarity_low_radioButton").Checked);
                ComboBox source = Get<ComboBox>(dialog, "m_source_comboBox");
                Assert.Equal("Pulser_B", source.SelectedItem.ToString());

                Get<RadioButton>(dialog, "m_IO_polarity_dir_radioButton").Checked = true;
                Get<RadioButton>(dialog, "m_led_polarity_high_radioButton").Checked = true;
                // Index 3 of the source list is cvManualSW, as the read-back below checks.
                source.SelectedIndex = 3;
                Click(dialog, "m_apply_button");
                var pol = CVIOPolarity.cvInverted;
                var led = CVLEDPolarity.cvActiveLow;
                var src = CVIOSources.cvMiscSignals;
                Globals.LibWrapper.GetOutputConf(CVOutputSelect.cvOutput2, ref pol, ref led, ref src);
                Assert.Equal(new object[] { CVIOPolarity.cvDirect, CVLEDPolarity.cvActiveHigh, CVIOSources.cvManualSW }, new object[] { pol, led, src });

                uint bits = 0;
                // With a software source, Set drives bit 0x04 of the output register for
                // cvOutput2. Pulse leaves the register as it found it, and Clear drops the bit.
                Click(dialog, "m_set_button");
                Globals.LibWrapper.ReadRegister(CVRegisters.cvOutputReg, ref bits);
                Assert.Equal(0x04u, bits);
                Click(dialog, "m_pulse_button");
                Globals.LibWrapper.ReadRegister(CVRegisters.cvOutputReg, ref bits);
                Assert.Equal(0x04u, bits);
                Click(dialog, "m_clear_button");
                Globals.LibWrapper.ReadRegister(CVRegisters.cvOutputReg, ref bits);
                Assert.Equal(0u, bits);
            });
        }

        [Fact]
        public void PulserShowsAppliesRoutesAndEnablesSoftwareControl()
        {
            // Pulser B gets period 10, width 5, 410 us units and 3 pulses, started by coincidence
            // and stopped by Input_1.
            Globals.LibWrapper.SetPulserConf(CVPulserSelect.cvPulserB, 10, 5, CVTimeUnits.cvUnit410us, 3, CVIOSources.cvCoincidence, CVIOSources.cvInputSrc1);
            FromMainWindow("Pulser B...", dialog =>
            {
                Assert.Equal(new[] { "10", "5", "3" }, new[] { "m_period_textBox", "m_width_textBox", "m_pulse_number_textBox" }.Select(n => Get<TextBox>(dialog, n).Text));
                Assert.Equal(new[] { "410 us", "Coincidence", "Input_1" }, new[] { "m_units_comboBox", "m_start_comboBox", "m_stop_comboBox" }.Select(n => Get<ComboBox>(dialog, n).SelectedItem.ToString()));
                // Each button is enabled only while its own source is software. Setting the start
                // source to index 0 enables Start alone, as the stop source stays Input_1.
                Assert.False(Get<Button>(dialog, "m_start_button").Enabled);
                Assert.False(Get<Button>(dialog, "m_stop_button").Enabled);

                Get<ComboBox>(dialog, "m_start_comboBox").SelectedIndex = 0;
                Assert.True(Get<Button>(dialog, "m_start_button").Enabled);
                Assert.False(Get<Button>(dialog, "m_stop_button").Enabled);
                Get<TextBox>(dialog, "m_period_textBox").Text = "20";
                // Units index 1 is cvUnit1600ns. Apply leaves width, pulse count and stop source
                // as they were.
                Get<ComboBox>(dialog, "m_units_comboBox").SelectedIndex = 1;
                Click(dialog, "m_apply_button");
                byte period = 0, width = 0, pulses = 0;
                var unit = CVTimeUnits.cvUnit25ns;
                CVIOSources start = 0, stop = 0;
                Globals.LibWrapper.GetPulserConf(CVPulserSelect.cvPulserB, ref period, ref width, ref unit, ref pulses, ref start, ref stop);
                Assert.Equal(new object[] { (byte)20, (byte)5, CVTimeUnits.cvUnit1600ns, (byte)3, CVIOSources.cvManualSW, CVIOSources.cvInputSrc1 },
                             new object[] { period, width, unit, pulses, start, stop });
                Click(dialog, "m_start_button");
                Assert.Equal(CVErrorCodes.cvSuccess, Globals.LibWrapper.LastError);

                // Takes effect without Apply: the read-back shows cvOutput3 switched to
                // cvMiscSignals.
                Get<ComboBox>(dialog, "m_output_comboBox").SelectedIndex = 1;
                var pol = CVIOPolarity.cvDirect;
                var led = CVLEDPolarity.cvActiveHigh;
                var src = CVIOSources.cvManualSW;
                Globals.LibWrapper.GetOutputConf(CVOutputSelect.cvOutput3, ref pol, ref led, ref src);
                Assert.Equal(CVIOSources.cvMiscSignals, src);
            });
        }

        [Fact]
        public void ScalerShowsAppliesReadsAndResets()
        {
            // Limit 100 with auto-reset, hit by coincidence, gate by software and reset by
            // Input_1. cvOutput4 on cvMiscSignals shows as end count routed to out4, and cvScaler1
            // holds 42.
            Globals.LibWrapper.SetScalerConf(100, true, CVIOSources.cvCoincidence, CVIOSources.cvManualSW, CVIOSources.cvInputSrc1);
            Globals.LibWrapper.SetOutputConf(CVOutputSelect.cvOutput4, CVIOPolarity.cvInverted, CVLEDPolarity.cvActiveHigh, CVIOSources.cvMiscSignals);
            Globals.LibWrapper.WriteRegister(CVRegisters.cvScaler1, 42);
            FromMainWindow("Scaler...", dialog =>
            {
                Assert.Equal("100", Get<TextBox>(dialog, "m_end_count_textBox").Text);
                Assert.True(Get<RadioButton>(dialog, "m_autoreset_yes_radioButton").Checked);
                Assert.True(Get<RadioButton>(dialog, "m_end_count_out4_yes_radioButton").Checked);
                Assert.Equal(new[] { "Coincidence", "Software", "Input_1" }, new[] { "m_hit_comboBox", "m_gate_comboBox", "m_reset_comboBox" }.Select(n => Get<ComboBox>(dialog, n).SelectedItem.ToString()));
                // Enable follows the software gate; Reset counter stays off while the reset source
                // is Input_1.
                Assert.True(Get<Button>(dialog, "m_enable_button").Enabled);
                Assert.False(Get<Button>(dialog, "m_reset_counter_button").Enabled);
                Click(dialog, "m_read_button");
                // Polled, as the read value may appear after the click returns.
                WaitFor(() => Get<TextBox>(dialog, "m_read_value_textBox").Text == "42");

                Get<TextBox>(dialog, "m_end_count_textBox").Text = "200";
                Get<RadioButton>(dialog, "m_end_count_out4_no_radioButton").Checked = true;
                // Reset index 1 is cvManualSW, which enables Reset counter at once, before Apply.
                Get<ComboBox>(dialog, "m_reset_comboBox").SelectedIndex = 1;
                Assert.True(Get<Button>(dialog, "m_reset_counter_button").Enabled);
                Click(dialog, "m_apply_button");
                short limit = 0;
                bool auto_reset = false;
                CVIOSources hit = 0, gate = 0, reset = 0;
                Globals.LibWrapper.GetScalerConf(ref limit, ref auto_reset, ref hit, ref gate, ref reset);
                Assert.Equal(new object[] { (short)200, true, CVIOSources.cvCoincidence, CVIOSources.cvManualSW, CVIOSources.cvManualSW },
                             new object[] { limit, auto_reset, hit, gate, reset });
                var pol = CVIOPolarity.cvDirect;
                var led = CVLEDPolarity.cvActiveHigh;
                var src = CVIOSources.cvMiscSignals;
                Globals.LibWrapper.GetOutputConf(CVOutputSelect.cvOutput4, ref pol, ref led, ref src);
                // Turning end count to out4 off moves cvOutput4 to cvVMESignals but keeps its
                // inverted polarity.
                Assert.Equal(CVIOSources.cvVMESignals, src);
                Assert.Equal(CVIOPolarity.cvInverted, pol);

                uint count = 1;
                // Starting count at 1 means a read that left it untouched would fail the zero
                // check.
                Click(dialog, "m_reset_counter_button");
                Globals.LibWrapper.ReadRegister(CVRegisters.cvScaler1, ref count);
                Assert.Equal(0u, count);
                Click(dialog, "m_enable_button");
                Click(dialog, "m_disable_button");
                Assert.Equal(CVErrorCodes.cvSuccess, Globals.LibWrapper.LastError);
            });
        }

        [Fact]
        public void LocationMonitorShowsAndAppliesTheLmcRegister()
        {
            // At power-on the board holds a modifier that the dialog offers, so Apply has one.
            FromMainWindow("Location monitor...", dialog =>
                Assert.Equal(CVAddressModifier.cvA32_U_DATA, Get<ComboBox>(dialog, "m_address_mode_comboBox").SelectedItem));
            // The previous FromMainWindow left the session closed, so it is opened before
            // SetLocationMonitor.
            Globals.LibWrapper.Init(Globals.LibWrapper.BoardType, Globals.LibWrapper.Link, Globals.LibWrapper.BoardNumber);
            Globals.LibWrapper.SetLocationMonitor(0x1000, CVAddressModifier.cvA16_U, true, false, true);
            FromMainWindow("Location monitor...", dialog =>
            {
                ComboBox modifier = Get<ComboBox>(dialog, "m_address_mode_comboBox");
                Assert.Equal(CVAddressModifier.cvA16_U, modifier.SelectedItem);
                Assert.True(Get<RadioButton>(dialog, "m_write_1_radioButton").Checked);
                Assert.True(Get<RadioButton>(dialog, "m_lword_0_radioButton").Checked);
                Assert.True(Get<RadioButton>(dialog, "m_iack_1_radioButton").Checked);

                modifier.SelectedItem = CVAddressModifier.cvA24_U_DATA;
                Get<TextBox>(dialog, "m_address_textBox").Text = "1A00";
                Get<RadioButton>(dialog, "m_write_0_radioButton").Checked = true;
                Get<RadioButton>(dialog, "m_lword_1_radioButton").Checked = true;
                Click(dialog, "m_apply_button");
                uint lmc = 0;
                Globals.LibWrapper.ReadRegister(CVRegisters.cvLMC, ref lmc);
                // 0x39 is cvA24_U_DATA's modifier, 0x80 the long-word bit and 0x100 IACK. The
                // write bit 0x40 is clear, matching the bits LocationMonitorFillsTheLmcRegister
                // checks.
                Assert.Equal(0x39u | 0x80u | 0x100u, lmc);
            });
        }
    }
}
