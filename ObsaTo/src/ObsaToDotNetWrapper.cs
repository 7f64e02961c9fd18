/*
 * Wraps the native board library, reached through Module, in an object that holds one open board
 * handle and the code of the last call. Init stores the handle the library hands back, and every
 * other call passes that handle. Each call stores the returned code in m_last_error_code and
 * throws ObsaToDotNetWrapperException, carrying that code and its decoded text, when the code is
 * not cvSuccess. End closes the handle and restores the constructor defaults, and the finalizer
 * calls End for callers that never did. Enum arguments are cast to int on the way in, and int
 * results are cast back to enums only after the success check.
 */
using System;

using ObsaTo.Exception;
using ObsaTo.Types;
using System.Runtime.InteropServices;

namespace ObsaTo {
  public class ObsaToDotNetWrapper {
    /// <summary>
    /// Board type, link and number mirror the last successful Init and fall back to cvV1718, 0 and
    /// 0 after End.
    /// </summary>
    private CVBoardTypes m_board_type;
    private short m_link, m_bd_num;
    /// <summary>
    /// A value of -1 marks that no board is open: End treats any negative handle as nothing to
    /// close, and -1 is what the calls pass before Init or after End.
    /// </summary>
    private int m_handle;

    /// <summary>
    /// Every wrapper method overwrites this field, and LastError, LastErrorString and each
    /// exception message read it, so it only ever describes the most recent call.
    /// </summary>
    private CVErrorCodes m_last_error_code;

    /// <summary>
    /// Starts in the same closed state that End restores, so calling End on a wrapper that was
    /// never initialised returns cvSuccess without a native call.
    /// </summary>
    public ObsaToDotNetWrapper() {
      m_last_error_code = CVErrorCodes.cvSuccess;
      m_board_type = CVBoardTypes.cvV1718;
      m_link = 0;
      m_bd_num = 0;
      m_handle = -1;
    }

    /// <summary>
    /// Finalizer closes the board if the caller never called End; a failing close is caught here,
    /// since an exception on the finalizer thread would end the whole process.
    /// </summary>
    ~ObsaToDotNetWrapper() {
      try {
        End();
      } catch (ObsaTo.Exception.ObsaToDotNetWrapperException) {
      }
    }

    #region "usefull properties"
    public CVBoardTypes BoardType { get { return m_board_type; } }
    public short Link { get { return m_link; } }
    public short BoardNumber { get { return m_bd_num; } }
    public int Handle { get { return m_handle; } }
    /// <summary>
    /// Decodes on every read instead of caching the text, so it always matches the current
    /// m_last_error_code.
    /// </summary>
    public string LastErrorString { get { return GetLastErrorString(); } }
    public CVErrorCodes LastError { get { return GetLastError(); } }

    #endregion

    #region basic methods of the dot net wrapper
    public string GetLastErrorString() {
      return DecodeError(m_last_error_code);
    }

    public CVErrorCodes GetLastError() {
      return m_last_error_code;
    }

    /// <summary>
    /// Decodes any code, not only the last one, and leaves m_last_error_code unchanged. The native
    /// call returns a pointer to characters, which new string copies into a managed string.
    /// </summary>
    public unsafe string DecodeError(CVErrorCodes Code) {
      return new string(Module.CAENVME_DecodeError((int)Code));
    }

    /// <summary>
    /// Opens the board and keeps its type, link, number and the handle that the library returns,
    /// which every later call passes.
    /// </summary>
    public CVErrorCodes Init(CVBoardTypes BdType, short Link, short BdNum) {
      // The handle is kept in a local so that a failed Init leaves the stored handle and board
      // settings as they were. They are copied into the fields only after the success check.
      int handle = -1;
      m_last_error_code = (CVErrorCodes)Module.CAENVME_Init((int)BdType, Link, BdNum, ref handle);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        // LastErrorString decodes m_last_error_code, which was set just above, so the exception
        // message always matches the code it carries; every method below throws in the same way.
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      m_board_type = BdType;
      m_link = Link;
      m_bd_num = BdNum;
      m_handle = handle;
      // Always cvSuccess at this point, because a failure has already thrown. The same holds for
      // every wrapper method below that returns after its check, so callers learn of failures only
      // through the exception.
      return m_last_error_code;
    }

    public CVErrorCodes End() {
      // With no open handle there is nothing to close, and the code is reset to cvSuccess so
      // LastError does not keep a stale failure from an earlier call.
      if (m_handle < 0) {
        m_last_error_code = CVErrorCodes.cvSuccess;
        return m_last_error_code;
      }

      m_last_error_code = (CVErrorCodes)Module.CAENVME_End(m_handle);

      // The fields are cleared before the result is checked. Even a failed close therefore leaves
      // the wrapper marked closed, and a second End, such as the finalizer's, makes no native
      // call.
      m_board_type = CVBoardTypes.cvV1718;
      m_link = 0;
      m_bd_num = 0;
      m_handle = -1;

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }
    #endregion
    #region the miscellanous functions of the library

    /// <summary>
    /// Passes the stored handle, the address unchanged and the modifier cast to int, so the enum
    /// value is the number sent; for example, cvA16_U sends 0x29.
    /// </summary>
    public CVErrorCodes ADOCycle(UInt32 Address, CVAddressModifier AM) {
      m_last_error_code = (CVErrorCodes)Module.CAENVME_ADOCycle(m_handle, Address, (int)AM);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    /// <summary>
    /// Same shape as ADOCycle, but it calls the separate ADOH native entry with the same three
    /// arguments.
    /// </summary>
    public CVErrorCodes ADOHCycle(UInt32 Address, CVAddressModifier AM) {
      m_last_error_code = (CVErrorCodes)Module.CAENVME_ADOHCycle(m_handle, Address, (int)AM);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    public CVErrorCodes IRQEnable(UInt32 Address, UInt32 Mask) {
      // Mask goes to the library unchanged together with the stored handle.
      m_last_error_code = (CVErrorCodes)Module.CAENVME_IRQEnable(m_handle, Mask);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    public CVErrorCodes IRQDisable(UInt32 Address, UInt32 Mask) {
      m_last_error_code = (CVErrorCodes)Module.CAENVME_IRQDisable(m_handle, Mask);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    public CVErrorCodes IRQWait(UInt32 Address, UInt32 Mask, UInt32 Timeout) {
      // Any code other than cvSuccess throws, including cvTimeoutError. A caller that expects a
      // wait to expire must therefore catch the exception rather than test the return value.
      m_last_error_code = (CVErrorCodes)Module.CAENVME_IRQWait(m_handle, Mask, Timeout);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    public CVErrorCodes GetPulserConf(CVPulserSelect PulSel, ref Byte Period, ref Byte Width, ref CVTimeUnits Unit, ref Byte PulseNo, ref CVIOSources Start, ref CVIOSources Reset) {
      // The library fills int locals for the enum outputs, and these are cast to CVTimeUnits and
      // CVIOSources only after success, so a throw leaves Unit, Start and Reset as the caller
      // passed them. Period, Width and PulseNo are passed straight through by ref.
      int unit = 0, start = 0, reset = 0;
      m_last_error_code = (CVErrorCodes)Module.CAENVME_GetPulserConf(m_handle, (int)PulSel, ref Period, ref Width, ref unit, ref PulseNo, ref start, ref reset);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      Unit = (CVTimeUnits)unit;
      Start = (CVIOSources)start;
      Reset = (CVIOSources)reset;
      return m_last_error_code;
    }

    /// <summary>
    /// AutoReset comes back as the 16-bit flag that SetScalerConf sends: any value but 0 is true.
    /// </summary>
    public CVErrorCodes GetScalerConf(ref Int16 Limit, ref bool AutoReset, ref CVIOSources Hit, ref CVIOSources Gate, ref CVIOSources Reset) {
      // Every output except Limit goes through a local, so on a throw AutoReset, Hit, Gate and
      // Reset keep the caller's values. Limit is passed straight through by ref.
      Int16 auto_reset = 0;
      int hit = 0, gate = 0, reset = 0;
      m_last_error_code = (CVErrorCodes)Module.CAENVME_GetScalerConf(m_handle, ref Limit, ref auto_reset, ref hit, ref gate, ref reset);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      AutoReset = (auto_reset != 0);
      Hit = (CVIOSources)hit;
      Gate = (CVIOSources)gate;
      Reset = (CVIOSources)reset;
      return m_last_error_code;
    }

    public CVErrorCodes GetOutputConf(CVOutputSelect OutSel, ref CVIOPolarity OutPol, ref CVLEDPolarity LEDPol, ref CVIOSources Source) {
      // Follows the pattern of GetPulserConf: the polarities and the source arrive as ints and are
      // cast to their enums only after the success check.
      int out_pol = 0, led_pol = 0, source = 0;
      m_last_error_code = (CVErrorCodes)Module.CAENVME_GetOutputConf(m_handle, (int)OutSel, ref out_pol, ref led_pol, ref source);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      OutPol = (CVIOPolarity)out_pol;
      LEDPol = (CVLEDPolarity)led_pol;
      Source = (CVIOSources)source;
      return m_last_error_code;
    }

    public CVErrorCodes GetInputConf(CVInputSelect InSel, ref CVIOPolarity InPol, ref CVLEDPolarity LEDPol) {
      int in_pol = 0, led_pol = 0;
      // Only the input selector goes in as an int; the two polarities come back through int locals
      // and are assigned after success.
      m_last_error_code = (CVErrorCodes)Module.CAENVME_GetInputConf(m_handle, (int)InSel, ref in_pol, ref led_pol);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      InPol = (CVIOPolarity)in_pol;
      LEDPol = (CVLEDPolarity)led_pol;
      return m_last_error_code;
    }

    public CVErrorCodes ReadRegister(CVRegisters Reg, ref UInt32 Data) {
      // Data is handed to the library by ref with no local in between, and Reg is cast to its int
      // value.
      m_last_error_code = (CVErrorCodes)Module.CAENVME_ReadRegister(m_handle, (int)Reg, ref Data);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    public CVErrorCodes ReadDisplay(ref CVDisplay Value) {
      // Value is passed by ref, so the library writes the fields straight into the caller's
      // CVDisplay.
      m_last_error_code = (CVErrorCodes)Module.CAENVME_ReadDisplay(m_handle, ref Value);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    public CVErrorCodes SetPulserConf(CVPulserSelect PulSel, Byte Period, Byte Width, CVTimeUnits Unit, Byte PulseNo, CVIOSources Start, CVIOSources Reset) {
      // Each enum is cast to int, and the three byte arguments pass unchanged in the order Period,
      // Width, PulseNo.
      m_last_error_code = (CVErrorCodes)Module.CAENVME_SetPulserConf(m_handle, (int)PulSel, Period, Width, (int)Unit, PulseNo, (int)Start, (int)Reset);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    public CVErrorCodes SetScalerConf(Int16 Limit, [MarshalAs(UnmanagedType.U1)]bool AutoReset, CVIOSources Hit, CVIOSources Gate, CVIOSources Reset) {
      // True is sent as (Int16)-1, with all 16 bits set, and false as 0. GetScalerConf reads any
      // nonzero value back as true, so a set followed by a get keeps the flag.
      m_last_error_code = (CVErrorCodes)Module.CAENVME_SetScalerConf(m_handle, Limit, (Int16)(AutoReset ? -1 : 0), (int)Hit, (int)Gate, (int)Reset);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    
    public CVErrorCodes SetOutputConf(CVOutputSelect OutSel, CVIOPolarity OutPol, CVLEDPolarity LEDPol, CVIOSources Source)
    {
       // Each enum is sent as its int value; GetOutputConf casts the same ints back to these
       // enums.
       m_last_error_code = (CVErrorCodes)Module.CAENVME_SetOutputConf(m_handle, (int)OutSel, (int)OutPol, (int)LEDPol, (int)Source);

       if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    public CVErrorCodes SetInputConf(CVInputSelect InSel, CVIOPolarity InPol, CVLEDPolarity LEDPol) {
       m_last_error_code = (CVErrorCodes)Module.CAENVME_SetInputConf(m_handle, (int)InSel, (int)InPol, (int)LEDPol);

       if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    public CVErrorCodes WriteRegister(CVRegisters Reg, UInt16 Data) {
      // Reg is cast to int, and the 16-bit Data passes unchanged.
      m_last_error_code = (CVErrorCodes)Module.CAENVME_WriteRegister(m_handle, (int)Reg, Data);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    public CVErrorCodes SetOutputRegister(UInt16 Mask) {
      // SetOutputRegister, ClearOutputRegister and PulseOutputRegister differ only in the native
      // call they make; each passes the 16-bit Mask unchanged.
      m_last_error_code = (CVErrorCodes)Module.CAENVME_SetOutputRegister(m_handle, Mask);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }
      return m_last_error_code;
    }

    public CVErrorCodes ClearOutputRegister(UInt16 Mask) {
      m_last_error_code = (CVErrorCodes)Module.CAENVME_ClearOutputRegister(m_handle, Mask);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    public CVErrorCodes PulseOutputRegister(UInt16 Mask) {
      m_last_error_code = (CVErrorCodes)Module.CAENVME_PulseOutputRegister(m_handle, Mask);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    public CVErrorCodes SetArbiterType(CVArbiterTypes Value) {
      // SetArbiterType, SetRequesterType, SetReleaseType, SetBusReqLevel and SetTimeout share one
      // shape: cast the enum to int, call with the stored handle, and throw on failure.
      m_last_error_code = (CVErrorCodes)Module.CAENVME_SetArbiterType(m_handle, (int)Value);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }
      return m_last_error_code;
    }

    public CVErrorCodes SetRequesterType(CVRequesterTypes Value) {
      m_last_error_code = (CVErrorCodes)Module.CAENVME_SetRequesterType(m_handle, (int)Value);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }
      return m_last_error_code;
    }

    public CVErrorCodes SetReleaseType(CVReleaseTypes Value) {
      m_last_error_code = (CVErrorCodes)Module.CAENVME_SetReleaseType(m_handle, (int)Value);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }
      return m_last_error_code;
    }

    public CVErrorCodes SetBusReqLevel(CVBusReqLevels Value) {
      m_last_error_code = (CVErrorCodes)Module.CAENVME_SetBusReqLevel(m_handle, (int)Value);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    public CVErrorCodes SetTimeout(CVVMETimeouts Value) {
      m_last_error_code = (CVErrorCodes)Module.CAENVME_SetTimeout(m_handle, (int)Value);

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    public CVErrorCodes SetLocationMonitor(UInt32 Address, CVAddressModifier AM, [MarshalAs(UnmanagedType.U1)]bool Write, [MarshalAs(UnmanagedType.U1)]bool Lword, [MarshalAs(UnmanagedType.U1)]bool Iack) {
      // Each bool becomes an Int16, -1 for true and 0 for false, as in SetScalerConf. For example,
      // Write true, Lword false and Iack false sends -1, 0, 0 after the address and the modifier.
      m_last_error_code = (CVErrorCodes)Module.CAENVME_SetLocationMonitor(m_handle, Address, (int)AM, (Int16)(Write ? -1 : 0), (Int16)(Lword ? -1 : 0), (Int16)(Iack ? -1 : 0));

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }

      return m_last_error_code;
    }

    public CVErrorCodes SetFIFOMode([MarshalAs(UnmanagedType.U1)]bool Value) {
      // Uses the same bool encoding: true sends -1 and false sends 0.
      m_last_error_code = (CVErrorCodes)Module.CAENVME_SetFIFOMode(m_handle, (Int16)(Value ? -1 : 0)); 

      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }
      return m_last_error_code;
    }

    public CVErrorCodes SystemReset() {
      // Takes only the stored handle. Like the scaler calls that follow, it throws with the
      // decoded code on any failure.
      m_last_error_code = (CVErrorCodes)Module.CAENVME_SystemReset(m_handle);
      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }
      return m_last_error_code;
    }

    public CVErrorCodes ResetScalerCount() {
      m_last_error_code = (CVErrorCodes)Module.CAENVME_ResetScalerCount(m_handle);
      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }
      return m_last_error_code;
    }

    public CVErrorCodes EnableScalerGate() {
      m_last_error_code = (CVErrorCodes)Module.CAENVME_EnableScalerGate(m_handle);
      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }
      return m_last_error_code;
    }

    public CVErrorCodes DisableScalerGate() {
      m_last_error_code = (CVErrorCodes)Module.CAENVME_DisableScalerGate(m_handle);
      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }
      return m_last_error_code;
    }

    public CVErrorCodes StartPulser(CVPulserSelect PulSel) {
      // StartPulser and StopPulser each pass the pulser selector cast to int.
      m_last_error_code = (CVErrorCodes)Module.CAENVME_StartPulser(m_handle, (int)PulSel); 
      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }
      return m_last_error_code;
    }

    public CVErrorCodes StopPulser(CVPulserSelect PulSel) {
      m_last_error_code = (CVErrorCodes)Module.CAENVME_StopPulser(m_handle, (int)PulSel);
      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }
      return m_last_error_code;
    }

    public CVErrorCodes EraseFlashPage(Int32 PageNum) {
      // PageNum passes unchanged as an Int32, and any code other than cvSuccess throws before the
      // return.
      m_last_error_code = (CVErrorCodes)Module.CAENVME_EraseFlashPage(m_handle, PageNum); 
      if (m_last_error_code != CVErrorCodes.cvSuccess) {
        throw new ObsaTo.Exception.ObsaToDotNetWrapperException(m_last_error_code,
            LastErrorString);
      }
      return m_last_error_code;
    }

    #endregion

  }
}
