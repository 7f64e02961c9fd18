namespace ObsaTo.Types {
  /// <summary>
  /// The two input lines of the board.
  /// </summary>
  public enum CVInputSelect {
    cvInput0,
    cvInput1
  };
}
