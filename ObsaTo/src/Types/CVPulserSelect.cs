namespace ObsaTo.Types {
  /// <summary>
  /// The two pulsers of the board.
  /// </summary>
  public enum CVPulserSelect {
    cvPulserA,
    cvPulserB,
    pulSelectA = cvPulserA,
    pulSelectB = cvPulserB
  };
}
