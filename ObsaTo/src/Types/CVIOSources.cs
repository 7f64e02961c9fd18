namespace ObsaTo.Types {
  /// <summary>
  /// Source that drives an output, starts or stops a pulser, or feeds the scaler. Six sources
  /// exist; the other members are further names of them.
  /// </summary>
  public enum CVIOSources {
    /// <summary>Software: the call from the computer drives it.</summary>
    cvManualSW,
    cvInputSrc0,
    cvInputSrc1,
    cvCoincidence,
    /// <summary>The VME bus signals local to each output.</summary>
    cvVMESignals,
    /// <summary>The pulser's output, or the scaler's end count on output 4.</summary>
    cvMiscSignals,
    cvSoftware = cvManualSW,
    cvDirectOut = cvManualSW,
    cvInput0 = cvInputSrc0,
    cvInput1 = cvInputSrc1,
    cvCoincMode = cvCoincidence,
    cvInSelCoinInput = cvCoincidence,
    cvVMETriggers = cvVMESignals,
    cvInSelLocInput = cvVMESignals,
    cvInSelPulserAOut = cvMiscSignals,
    cvPulserA = cvMiscSignals
  };
}
