namespace ObsaTo.Types {
  /// <summary>
  /// When the bus is released: when done, or on request.
  /// </summary>
  public enum CVReleaseTypes {
    cvRWD,
    cvROR
  };
}
