namespace ObsaTo.Types {
  /// <summary>
  /// How the bus arbiter grants the bus: by request level priority or round robin.
  /// </summary>
  public enum CVArbiterTypes {
    cvPriorized,
    cvRoundRobin
  };
}
