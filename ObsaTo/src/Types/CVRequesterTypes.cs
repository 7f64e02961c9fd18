namespace ObsaTo.Types {
  /// <summary>
  /// How the bus requester asks for the bus: fair or on demand.
  /// </summary>
  public enum CVRequesterTypes {
    cvFair,
    cvDemand
  };
}
