namespace ObsaTo.Types {
  /// <summary>
  /// Registers that ReadRegister and WriteRegister reach: the input lines, the output lines, the
  /// location monitor setup (LMC) and the scaler's count.
  /// </summary>
  public enum CVRegisters {
    cvInputReg,
    cvOutputReg,
    cvLMC,
    cvScaler1
  };
}
