// STAND-IN: the bridge board's native library and the board behind it are a device that can't be
// had here. This class takes the library's place with one function for each call the wrapper makes,
// and holds one board (link 0, board 0) in memory, so that what a call sets a later call reads back.
// It has no bus, no interrupter and no flash: a bus cycle only shows on the display lines, an
// interrupt wait always times out, and a flash page erase only checks the page number.
using System;
using System.Runtime.InteropServices;
using System.Threading;

using ObsaTo.Types;

namespace ObsaTo {
  /// <summary>
  /// Answers each wrapper call from one in-memory Board. Run turns away, with cvInvalidParam, any
  /// handle but the one Init gave out and any argument that its enum does not define; otherwise it
  /// applies the call's change, so a Get returns what the matching Set stored. Each Init gives out
  /// a new handle number, and after End every call on that handle fails until Init runs again.
  /// SystemReset puts a fresh Board in place, so all settings go back to their power-on values.
  /// </summary>
  internal static unsafe class Module {
    /// <summary>
    /// The board's state at power-on; SystemReset puts a new one in place.
    /// </summary>
    private class Board {
      public int[] in_pol = new int[2], in_led_pol = new int[2];
      public int[] out_pol = new int[5], out_led_pol = new int[5];
      public int[] out_source = {
        (int)CVIOSources.cvVMESignals, (int)CVIOSources.cvVMESignals, (int)CVIOSources.cvVMESignals,
        (int)CVIOSources.cvVMESignals, (int)CVIOSources.cvVMESignals };
      public byte[] period = new byte[2], width = new byte[2], pulse_no = new byte[2];
      public int[] unit = new int[2], start = new int[2], stop = new int[2];
      public bool[] running = new bool[2];
      public short limit, auto_reset;
      public int hit = (int)CVIOSources.cvInputSrc0, gate = (int)CVIOSources.cvManualSW, reset = (int)CVIOSources.cvManualSW;
      public bool gate_enabled;
      public uint[] registers = new uint[Enum.GetValues(typeof(CVRegisters)).Length];
      public uint lm_address, irq_mask;
      public CVDisplay display;
      public int arbiter, requester, release, bus_req_level, timeout;
      public bool fifo_mode;

      /// <summary>
      /// The location monitor starts on A32 user data, a modifier that it can be set to.
      /// </summary>
      public Board() {
        registers[(int)CVRegisters.cvLMC] = (uint)CVAddressModifier.cvA32_U_DATA;
      }
    }

    private const int SUCCESS = (int)CVErrorCodes.cvSuccess;
    private const int INVALID = (int)CVErrorCodes.cvInvalidParam;
    private const uint OUTPUT_BITS = 0x1F, IRQ_BITS = 0x7F;

    private static Board s_board = new Board();
    private static int s_open_handle = -1, s_last_handle = -1;
    private static readonly IntPtr[] s_error_texts = MakeErrorTexts();

    private static IntPtr[] MakeErrorTexts() {
      string[] texts = {
        "success in operation", "bus error during transfer", "communication error",
        "unspecified error", "invalid param in function call", "timeout expired",
        "device is already opened", "device not found in system", "maximum number of device reached",
        "function not supported by firmware", "unsupported function/not available",
        "VMEbus Unmap() failed", "VMEbus map failed", "Device is busy", "unknown error" };
      IntPtr[] c_strings = new IntPtr[texts.Length];
      for (int i = 0; i < texts.Length; i++) {
        c_strings[i] = Marshal.StringToHGlobalAnsi(texts[i]);
      }
      return c_strings;
    }

    private static bool Has<T>(int value) {
      return Enum.IsDefined(typeof(T), value);
    }

    /// <summary>
    /// Fails with cvInvalidParam for a handle that is not open or for arguments that are not valid;
    /// else does the work, if any, and succeeds.
    /// </summary>
    private static int Run(int handle, bool valid, Action work) {
      if (handle < 0 || handle != s_open_handle || !valid) {
        return INVALID;
      }
      if (work != null) {
        work();
      }
      return SUCCESS;
    }

    public static sbyte* CAENVME_DecodeError(int Code) {
      int index = (Code >= 0 && Code < s_error_texts.Length - 1) ? Code : s_error_texts.Length - 1;
      return (sbyte*)s_error_texts[index];
    }

    public static int CAENVME_Init(int BdType, short Link, short BdNum, ref int Handle) {
      if (!Has<CVBoardTypes>(BdType)) {
        return INVALID;
      }
      if (Link != 0 || BdNum != 0) {
        return (int)CVErrorCodes.cvDeviceNotFound;
      }
      if (s_open_handle >= 0) {
        return (int)CVErrorCodes.cvAlreadyOpenError;
      }
      Handle = s_open_handle = ++s_last_handle;
      return SUCCESS;
    }

    public static int CAENVME_End(int Handle) {
      return Run(Handle, true, () => s_open_handle = -1);
    }

    public static int CAENVME_ADOCycle(int Handle, uint Address, int AM) {
      return Run(Handle, Has<CVAddressModifier>(AM),
          () => s_board.display = new CVDisplay { cvAddress = (int)Address, cvAM = AM, cvAS = true });
    }

    public static int CAENVME_ADOHCycle(int Handle, uint Address, int AM) {
      return Run(Handle, Has<CVAddressModifier>(AM),
          () => s_board.display = new CVDisplay { cvAddress = (int)Address, cvAM = AM, cvAS = true, cvDTACK = true });
    }

    public static int CAENVME_ReadDisplay(int Handle, ref CVDisplay Value) {
      int code = Run(Handle, true, null);
      if (code == SUCCESS) {
        Value = s_board.display;
      }
      return code;
    }

    public static int CAENVME_IRQEnable(int Handle, uint Mask) {
      return Run(Handle, (Mask & ~IRQ_BITS) == 0, () => s_board.irq_mask |= Mask);
    }

    public static int CAENVME_IRQDisable(int Handle, uint Mask) {
      return Run(Handle, (Mask & ~IRQ_BITS) == 0, () => s_board.irq_mask &= ~Mask);
    }

    /// <summary>
    /// No interrupter sits on this bus, so the wait ends with cvTimeoutError once Timeout
    /// milliseconds have passed.
    /// </summary>
    public static int CAENVME_IRQWait(int Handle, uint Mask, uint Timeout) {
      int code = Run(Handle, (Mask & ~IRQ_BITS) == 0, null);
      if (code != SUCCESS) {
        return code;
      }
      Thread.Sleep((int)Math.Min(Timeout, (uint)int.MaxValue));
      return (int)CVErrorCodes.cvTimeoutError;
    }

    public static int CAENVME_SetInputConf(int Handle, int InSel, int InPol, int LEDPol) {
      return Run(Handle, Has<CVInputSelect>(InSel) && Has<CVIOPolarity>(InPol) && Has<CVLEDPolarity>(LEDPol), () => {
        s_board.in_pol[InSel] = InPol;
        s_board.in_led_pol[InSel] = LEDPol;
      });
    }

    public static int CAENVME_GetInputConf(int Handle, int InSel, ref int InPol, ref int LEDPol) {
      int code = Run(Handle, Has<CVInputSelect>(InSel), null);
      if (code == SUCCESS) {
        InPol = s_board.in_pol[InSel];
        LEDPol = s_board.in_led_pol[InSel];
      }
      return code;
    }

    public static int CAENVME_SetOutputConf(int Handle, int OutSel, int OutPol, int LEDPol, int Source) {
      return Run(Handle, Has<CVOutputSelect>(OutSel) && Has<CVIOPolarity>(OutPol) && Has<CVLEDPolarity>(LEDPol) && Has<CVIOSources>(Source), () => {
        s_board.out_pol[OutSel] = OutPol;
        s_board.out_led_pol[OutSel] = LEDPol;
        s_board.out_source[OutSel] = Source;
      });
    }

    public static int CAENVME_GetOutputConf(int Handle, int OutSel, ref int OutPol, ref int LEDPol, ref int Source) {
      int code = Run(Handle, Has<CVOutputSelect>(OutSel), null);
      if (code == SUCCESS) {
        OutPol = s_board.out_pol[OutSel];
        LEDPol = s_board.out_led_pol[OutSel];
        Source = s_board.out_source[OutSel];
      }
      return code;
    }

    public static int CAENVME_ReadRegister(int Handle, int Reg, ref uint Data) {
      int code = Run(Handle, Has<CVRegisters>(Reg), null);
      if (code == SUCCESS) {
        Data = s_board.registers[Reg];
      }
      return code;
    }

    public static int CAENVME_WriteRegister(int Handle, int Reg, ushort Data) {
      return Run(Handle, Has<CVRegisters>(Reg), () => s_board.registers[Reg] = Data);
    }

    public static int CAENVME_SetOutputRegister(int Handle, ushort Mask) {
      return Run(Handle, (Mask & ~OUTPUT_BITS) == 0, () => s_board.registers[(int)CVRegisters.cvOutputReg] |= Mask);
    }

    public static int CAENVME_ClearOutputRegister(int Handle, ushort Mask) {
      return Run(Handle, (Mask & ~OUTPUT_BITS) == 0, () => s_board.registers[(int)CVRegisters.cvOutputReg] &= ~(uint)Mask);
    }

    /// <summary>
    /// The bits go up and down again at once, so the register is left as it was.
    /// </summary>
    public static int CAENVME_PulseOutputRegister(int Handle, ushort Mask) {
      return Run(Handle, (Mask & ~OUTPUT_BITS) == 0, null);
    }

    public static int CAENVME_SetPulserConf(int Handle, int PulSel, byte Period, byte Width, int Unit, byte PulseNo, int Start, int Reset) {
      return Run(Handle, Has<CVPulserSelect>(PulSel) && Has<CVTimeUnits>(Unit) && Has<CVIOSources>(Start) && Has<CVIOSources>(Reset), () => {
        s_board.period[PulSel] = Period;
        s_board.width[PulSel] = Width;
        s_board.unit[PulSel] = Unit;
        s_board.pulse_no[PulSel] = PulseNo;
        s_board.start[PulSel] = Start;
        s_board.stop[PulSel] = Reset;
      });
    }

    public static int CAENVME_GetPulserConf(int Handle, int PulSel, ref byte Period, ref byte Width, ref int Unit, ref byte PulseNo, ref int Start, ref int Reset) {
      int code = Run(Handle, Has<CVPulserSelect>(PulSel), null);
      if (code == SUCCESS) {
        Period = s_board.period[PulSel];
        Width = s_board.width[PulSel];
        Unit = s_board.unit[PulSel];
        PulseNo = s_board.pulse_no[PulSel];
        Start = s_board.start[PulSel];
        Reset = s_board.stop[PulSel];
      }
      return code;
    }

    public static int CAENVME_StartPulser(int Handle, int PulSel) {
      return Run(Handle, Has<CVPulserSelect>(PulSel), () => s_board.running[PulSel] = true);
    }

    public static int CAENVME_StopPulser(int Handle, int PulSel) {
      return Run(Handle, Has<CVPulserSelect>(PulSel), () => s_board.running[PulSel] = false);
    }

    public static int CAENVME_SetScalerConf(int Handle, short Limit, short AutoReset, int Hit, int Gate, int Reset) {
      return Run(Handle, Has<CVIOSources>(Hit) && Has<CVIOSources>(Gate) && Has<CVIOSources>(Reset), () => {
        s_board.limit = Limit;
        s_board.auto_reset = AutoReset;
        s_board.hit = Hit;
        s_board.gate = Gate;
        s_board.reset = Reset;
      });
    }

    public static int CAENVME_GetScalerConf(int Handle, ref short Limit, ref short AutoReset, ref int Hit, ref int Gate, ref int Reset) {
      int code = Run(Handle, true, null);
      if (code == SUCCESS) {
        Limit = s_board.limit;
        AutoReset = s_board.auto_reset;
        Hit = s_board.hit;
        Gate = s_board.gate;
        Reset = s_board.reset;
      }
      return code;
    }

    public static int CAENVME_ResetScalerCount(int Handle) {
      return Run(Handle, true, () => s_board.registers[(int)CVRegisters.cvScaler1] = 0);
    }

    public static int CAENVME_EnableScalerGate(int Handle) {
      return Run(Handle, true, () => s_board.gate_enabled = true);
    }

    public static int CAENVME_DisableScalerGate(int Handle) {
      return Run(Handle, true, () => s_board.gate_enabled = false);
    }

    /// <summary>
    /// The LMC register keeps the address modifier in bits 0-5, write in bit 6, lword in bit 7 and
    /// iack in bit 8.
    /// </summary>
    public static int CAENVME_SetLocationMonitor(int Handle, uint Address, int AM, short Write, short Lword, short Iack) {
      return Run(Handle, Has<CVAddressModifier>(AM), () => {
        s_board.lm_address = Address;
        s_board.registers[(int)CVRegisters.cvLMC] = (uint)(AM & 0x3F) | (Write != 0 ? 0x40u : 0) | (Lword != 0 ? 0x80u : 0) | (Iack != 0 ? 0x100u : 0);
      });
    }

    public static int CAENVME_SetArbiterType(int Handle, int Value) {
      return Run(Handle, Has<CVArbiterTypes>(Value), () => s_board.arbiter = Value);
    }

    public static int CAENVME_SetRequesterType(int Handle, int Value) {
      return Run(Handle, Has<CVRequesterTypes>(Value), () => s_board.requester = Value);
    }

    public static int CAENVME_SetReleaseType(int Handle, int Value) {
      return Run(Handle, Has<CVReleaseTypes>(Value), () => s_board.release = Value);
    }

    public static int CAENVME_SetBusReqLevel(int Handle, int Value) {
      return Run(Handle, Has<CVBusReqLevels>(Value), () => s_board.bus_req_level = Value);
    }

    public static int CAENVME_SetTimeout(int Handle, int Value) {
      return Run(Handle, Has<CVVMETimeouts>(Value), () => s_board.timeout = Value);
    }

    public static int CAENVME_SetFIFOMode(int Handle, short Value) {
      return Run(Handle, true, () => s_board.fifo_mode = (Value != 0));
    }

    public static int CAENVME_SystemReset(int Handle) {
      return Run(Handle, true, () => s_board = new Board());
    }

    public static int CAENVME_EraseFlashPage(int Handle, int PageNum) {
      return Run(Handle, PageNum >= 0, null);
    }
  }
}
