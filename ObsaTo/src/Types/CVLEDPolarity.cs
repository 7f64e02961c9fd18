namespace ObsaTo.Types {
  /// <summary>
  /// Polarity of a line's LED; active high is the direct polarity and active low the inverted one.
  /// </summary>
  public enum CVLEDPolarity {
    cvActiveHigh,
    cvActiveLow,
    cvDirect = cvActiveHigh,
    cvInverted = cvActiveLow
  };
}
