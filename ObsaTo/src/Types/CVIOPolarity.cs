namespace ObsaTo.Types {
  /// <summary>
  /// Polarity of an input or output line.
  /// </summary>
  public enum CVIOPolarity {
    cvDirect,
    cvInverted
  };
}
