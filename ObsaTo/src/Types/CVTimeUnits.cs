namespace ObsaTo.Types {
  /// <summary>
  /// Time unit of a pulser's period and width.
  /// </summary>
  public enum CVTimeUnits {
    cvUnit25ns,
    cvUnit1600ns,
    cvUnit410us,
    cvUnit104ms,
    cvUnit1_6us = cvUnit1600ns
  };
}
