namespace ObsaTo.Types {
  /// <summary>
  /// Kind of bridge board that Init opens; the wrapper's default is the only one named here.
  /// </summary>
  public enum CVBoardTypes {
    cvV1718
  };
}
