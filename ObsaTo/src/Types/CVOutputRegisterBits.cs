namespace ObsaTo.Types {
  /// <summary>
  /// Bit of each output in the output register; Set/Clear/PulseOutputRegister take an OR of them.
  /// </summary>
  public enum CVOutputRegisterBits {
    cvOut0_Mask = 0x01,
    cvOut1_Mask = 0x02,
    cvOut2_Mask = 0x04,
    cvOut3_Mask = 0x08,
    cvOut4_Mask = 0x10
  };
}
