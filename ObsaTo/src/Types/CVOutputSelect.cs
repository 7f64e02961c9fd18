namespace ObsaTo.Types {
  /// <summary>
  /// The five output lines. Pulser A drives outputs 0 and 1, pulser B outputs 2 and 3 and the
  /// scaler's end count output 4; each output is also named by its front-panel connector.
  /// </summary>
  public enum CVOutputSelect {
    cvOutput0,
    cvOutput1,
    cvOutput2,
    cvOutput3,
    cvOutput4,
    cvOut0 = cvOutput0,
    cvOut1 = cvOutput1,
    cvOut2 = cvOutput2,
    cvOut3 = cvOutput3,
    cvOut4 = cvOutput4,
    cvV1718_NIM_O1 = cvOutput0,
    cvV1718_NIM_O2 = cvOutput1,
    cvV1718_NIM_O3 = cvOutput2,
    cvV1718_NIM_O4 = cvOutput3,
    cvV1718_ECL_O5 = cvOutput4
  };
}
