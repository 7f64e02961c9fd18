namespace ObsaTo.Types {
  /// <summary>
  /// Time after which a bus cycle with no answer ends in a bus error.
  /// </summary>
  public enum CVVMETimeouts {
    cvTimeout50us,
    cvTimeout400us
  };
}
