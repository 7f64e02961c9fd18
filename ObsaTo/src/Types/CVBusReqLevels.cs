namespace ObsaTo.Types {
  /// <summary>
  /// The four bus request levels.
  /// </summary>
  public enum CVBusReqLevels {
    cvBR0,
    cvBR1,
    cvBR2,
    cvBR3
  };
}
