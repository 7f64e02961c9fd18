/*
 * Calls the wrapper directly. Tests check values read back, the error code each failing call
 * carries in its ObsaToDotNetWrapperException, and what LastError and LastErrorString keep
 * afterwards. Every test uses its own wrapper instance. That instance must first take the board
 * from Globals.LibWrapper, since only one session can be open at a time. Tests that end the
 * session midway open it again before returning.
 */
using System;
using ObsaTo;
using ObsaTo.Exception;
using ObsaTo.Types;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VelteNia.Tests
{
    /// <summary>
    /// The library's jobs, called as a caller's code calls them: each test opens the board at its
    /// power-on state and closes it at the end.
    /// </summary>
    public class LibraryTests : IDisposable
    {
        private readonly ObsaToDotNetWrapper m_wrapper = new ObsaToDotNetWrapper();

        public LibraryTests()
        {
            // Frees the board if FormTests left it open in the shared wrapper; Init would
            // otherwise fail with cvAlreadyOpenError.
            if (Globals.LibWrapper.Handle >= 0)
                Globals.LibWrapper.End();
            m_wrapper.Init(CVBoardTypes.cvV1718, 0, 0);
            m_wrapper.SystemReset();
        }

        public void Dispose()
        {
            // End on a closed session returns cvSuccess, so this also holds after a test ended the
            // session.
            m_wrapper.End();
        }

        private static CVErrorCodes Fails(Action call)
        {
            // Assert.Throws requires exactly this exception type. Its ErrorCode lets each test
            // compare the cause as a CVErrorCodes value.
            return Assert.Throws<ObsaToDotNetWrapperException>(call).ErrorCode;
        }

        [Fact]
        public void SessionOpensClosesAndReportsErrors()
        {
            Assert.True(m_wrapper.Handle >= 0);
            Assert.Equal(CVErrorCodes.cvSuccess, m_wrapper.LastError);
            Assert.Equal("success in operation", m_wrapper.LastErrorString);

            // A failing call both throws and records. The exception's message, LastError and
            // LastErrorString all match DecodeError of the code.
            var exc = Assert.Throws<ObsaToDotNetWrapperException>(() => m_wrapper.EraseFlashPage(-1));
            Assert.Equal(CVErrorCodes.cvInvalidParam, exc.ErrorCode);
            Assert.Equal("invalid param in function call", exc.Message);
            Assert.Equal(CVErrorCodes.cvInvalidParam, m_wrapper.LastError);
            Assert.Equal(m_wrapper.DecodeError(CVErrorCodes.cvInvalidParam), m_wrapper.LastErrorString);

            m_wrapper.End();
            Assert.Equal(-1, m_wrapper.Handle);
            // Ending an already closed session is not an error.
            Assert.Equal(CVErrorCodes.cvSuccess, m_wrapper.End());
            uint data = 0;
            // Calls on a closed session fail with cvInvalidParam.
            Assert.Equal(CVErrorCodes.cvInvalidParam, Fails(() => m_wrapper.ReadRegister(CVRegisters.cvInputReg, ref data)));
            m_wrapper.Init(CVBoardTypes.cvV1718, 0, 0);
        }

        [Fact]
        public void OnlyTheOneBoardOpensAndOnlyOnce()
        {
            var other = new ObsaToDotNetWrapper();
            // A second wrapper cannot open the board the first one holds, and its Handle stays -1.
            Assert.Equal(CVErrorCodes.cvAlreadyOpenError, Fails(() => other.Init(CVBoardTypes.cvV1718, 0, 0)));
            Assert.Equal(-1, other.Handle);
            m_wrapper.End();
            // With the board free, link 1 finds no device and board type 7 is rejected as an
            // invalid parameter.
            Assert.Equal(CVErrorCodes.cvDeviceNotFound, Fails(() => other.Init(CVBoardTypes.cvV1718, 1, 0)));
            Assert.Equal(CVErrorCodes.cvInvalidParam, Fails(() => other.Init((CVBoardTypes)7, 0, 0)));
            m_wrapper.Init(CVBoardTypes.cvV1718, 0, 0);
        }

        [Fact]
        public void AddressOnlyCyclesShowOnTheBusDisplay()
        {
            var display = new CVDisplay();
            m_wrapper.ADOCycle(0x00A0, CVAddressModifier.cvA24_U_DATA);
            m_wrapper.ReadDisplay(ref display);
            Assert.Equal(0xA0, display.cvAddress);
            // cvA24_U_DATA shows as AM 0x39. An ADO cycle asserts AS without DTACK, while the ADOH
            // cycle below shows DTACK with cvA16_U as 0x29.
            Assert.Equal(0x39, display.cvAM);
            Assert.True(display.cvAS);
            Assert.False(display.cvDTACK);

            m_wrapper.ADOHCycle(0x1234, CVAddressModifier.cvA16_U);
            m_wrapper.ReadDisplay(ref display);
            Assert.Equal(0x1234, display.cvAddress);
            Assert.Equal(0x29, display.cvAM);
            Assert.True(display.cvDTACK);

            // 0x3F is rejected as a modifier.
            Assert.Equal(CVErrorCodes.cvInvalidParam, Fails(() => m_wrapper.ADOCycle(0, (CVAddressModifier)0x3F)));
        }

        [Fact]
        public void InterruptWaitTimesOut()
        {
            // All seven lines in mask 0x7F are enabled and bit 0x01 disabled. Waiting on 0x02 for
            // 20 then gives cvTimeoutError, whose text fills LastErrorString.
            m_wrapper.IRQEnable(0, 0x7F);
            m_wrapper.IRQDisable(0, 0x01);
            Assert.Equal(CVErrorCodes.cvTimeoutError, Fails(() => m_wrapper.IRQWait(0, 0x02, 20)));
            Assert.Equal("timeout expired", m_wrapper.LastErrorString);
        }

        [Fact]
        public void RegistersAndLines()
        {
            uint data = 0;
            m_wrapper.WriteRegister(CVRegisters.cvInputReg, 0x3);
            m_wrapper.ReadRegister(CVRegisters.cvInputReg, ref data);
            Assert.Equal(0x3u, data);

            // Out1 and Out4 are set, Out0 pulsed and Out1 cleared. A pulse leaves no bit behind,
            // so only Out4 remains.
            m_wrapper.SetOutputRegister((ushort)(CVOutputRegisterBits.cvOut1_Mask | CVOutputRegisterBits.cvOut4_Mask));
            m_wrapper.PulseOutputRegister((ushort)CVOutputRegisterBits.cvOut0_Mask);
            m_wrapper.ClearOutputRegister((ushort)CVOutputRegisterBits.cvOut1_Mask);
            m_wrapper.ReadRegister(CVRegisters.cvOutputReg, ref data);
            Assert.Equal((uint)CVOutputRegisterBits.cvOut4_Mask, data);

            var pol = CVIOPolarity.cvDirect;
            var led = CVLEDPolarity.cvActiveHigh;
            var source = CVIOSources.cvManualSW;
            m_wrapper.SetInputConf(CVInputSelect.cvInput1, CVIOPolarity.cvInverted, CVLEDPolarity.cvActiveLow);
            m_wrapper.GetInputConf(CVInputSelect.cvInput1, ref pol, ref led);
            Assert.Equal(CVIOPolarity.cvInverted, pol);
            Assert.Equal(CVLEDPolarity.cvActiveLow, led);
            // Input 0 keeps its power-on direct polarity, so settings are held per input.
            m_wrapper.GetInputConf(CVInputSelect.cvInput0, ref pol, ref led);
            Assert.Equal(CVIOPolarity.cvDirect, pol);

            m_wrapper.SetOutputConf(CVOutputSelect.cvOutput3, CVIOPolarity.cvInverted, CVLEDPolarity.cvActiveHigh, CVIOSources.cvCoincidence);
            m_wrapper.GetOutputConf(CVOutputSelect.cvOutput3, ref pol, ref led, ref source);
            Assert.Equal(CVIOPolarity.cvInverted, pol);
            Assert.Equal(CVLEDPolarity.cvActiveHigh, led);
            Assert.Equal(CVIOSources.cvCoincidence, source);

            Assert.Equal(CVErrorCodes.cvInvalidParam, Fails(() => m_wrapper.SetOutputConf((CVOutputSelect)5, CVIOPolarity.cvDirect, CVLEDPolarity.cvActiveHigh, CVIOSources.cvManualSW)));
        }

        [Fact]
        public void Pulsers()
        {
            // Every pulser field reads back unchanged, including 200 in a byte; pulser A stays at
            // period 0 from the reset.
            m_wrapper.SetPulserConf(CVPulserSelect.cvPulserB, 200, 50, CVTimeUnits.cvUnit410us, 7, CVIOSources.cvInputSrc1, CVIOSources.cvManualSW);
            byte period = 0, width = 0, pulses = 0;
            var unit = CVTimeUnits.cvUnit25ns;
            var start = CVIOSources.cvManualSW;
            var stop = CVIOSources.cvInputSrc0;
            m_wrapper.GetPulserConf(CVPulserSelect.cvPulserB, ref period, ref width, ref unit, ref pulses, ref start, ref stop);
            Assert.Equal(new object[] { (byte)200, (byte)50, CVTimeUnits.cvUnit410us, (byte)7, CVIOSources.cvInputSrc1, CVIOSources.cvManualSW },
                         new object[] { period, width, unit, pulses, start, stop });
            m_wrapper.GetPulserConf(CVPulserSelect.cvPulserA, ref period, ref width, ref unit, ref pulses, ref start, ref stop);
            Assert.Equal(0, period);

            m_wrapper.StartPulser(CVPulserSelect.cvPulserB);
            m_wrapper.StopPulser(CVPulserSelect.cvPulserB);
            // Pulser index 2 is rejected.
            Assert.Equal(CVErrorCodes.cvInvalidParam, Fails(() => m_wrapper.StartPulser((CVPulserSelect)2)));
        }

        [Fact]
        public void Scaler()
        {
            short limit = 0;
            bool auto_reset = false;
            CVIOSources hit = 0, gate = 0, reset = 0;
            // A negative limit reads back unchanged as a short.
            m_wrapper.SetScalerConf(-12, true, CVIOSources.cvCoincidence, CVIOSources.cvInputSrc1, CVIOSources.cvManualSW);
            m_wrapper.GetScalerConf(ref limit, ref auto_reset, ref hit, ref gate, ref reset);
            Assert.Equal(-12, limit);
            Assert.True(auto_reset);
            Assert.Equal(CVIOSources.cvCoincidence, hit);
            Assert.Equal(CVIOSources.cvInputSrc1, gate);
            Assert.Equal(CVIOSources.cvManualSW, reset);
            m_wrapper.SetScalerConf(5, false, CVIOSources.cvInputSrc0, CVIOSources.cvManualSW, CVIOSources.cvManualSW);
            m_wrapper.GetScalerConf(ref limit, ref auto_reset, ref hit, ref gate, ref reset);
            Assert.False(auto_reset);

            uint count = 0;
            m_wrapper.WriteRegister(CVRegisters.cvScaler1, 99);
            // ResetScalerCount zeroes a counter that held 99.
            m_wrapper.ResetScalerCount();
            m_wrapper.ReadRegister(CVRegisters.cvScaler1, ref count);
            Assert.Equal(0u, count);
            m_wrapper.EnableScalerGate();
            m_wrapper.DisableScalerGate();
        }

        [Fact]
        public void BusSettingsAndSystemReset()
        {
            m_wrapper.SetArbiterType(CVArbiterTypes.cvRoundRobin);
            m_wrapper.SetRequesterType(CVRequesterTypes.cvDemand);
            m_wrapper.SetReleaseType(CVReleaseTypes.cvROR);
            m_wrapper.SetBusReqLevel(CVBusReqLevels.cvBR3);
            m_wrapper.SetTimeout(CVVMETimeouts.cvTimeout400us);
            m_wrapper.SetFIFOMode(true);
            // Request level 4 is rejected.
            Assert.Equal(CVErrorCodes.cvInvalidParam, Fails(() => m_wrapper.SetBusReqLevel((CVBusReqLevels)4)));

            uint data = 0;
            m_wrapper.WriteRegister(CVRegisters.cvLMC, 0x1FF);
            // SystemReset puts cvLMC back to cvA32_U_DATA, even after 0x1FF was written.
            m_wrapper.SystemReset();
            m_wrapper.ReadRegister(CVRegisters.cvLMC, ref data);
            Assert.Equal((uint)CVAddressModifier.cvA32_U_DATA, data);
        }

        [Fact]
        public void LocationMonitorFillsTheLmcRegister()
        {
            uint lmc = 0;
            // cvLMC holds the modifier with flag bits. The first call gives 0x39 with 0x40 for
            // write and 0x100 for IACK; the second gives 0x09 for cvA32_U_DATA with 0x80 for long
            // word. Address 0x1A00 adds no bits.
            m_wrapper.SetLocationMonitor(0x1A00, CVAddressModifier.cvA24_U_DATA, true, false, true);
            m_wrapper.ReadRegister(CVRegisters.cvLMC, ref lmc);
            Assert.Equal(0x39u | 0x40u | 0x100u, lmc);
            m_wrapper.SetLocationMonitor(0, CVAddressModifier.cvA32_U_DATA, false, true, false);
            m_wrapper.ReadRegister(CVRegisters.cvLMC, ref lmc);
            Assert.Equal(0x09u | 0x80u, lmc);
        }

        [Fact]
        public void EraseFlashPage()
        {
            // Page 3 erases; a negative page throws with cvInvalidParam.
            Assert.Equal(CVErrorCodes.cvSuccess, m_wrapper.EraseFlashPage(3));
            Assert.Equal(CVErrorCodes.cvInvalidParam, Fails(() => m_wrapper.EraseFlashPage(-2)));
        }
    }
}
