namespace ObsaTo.Types {
    /// <summary>
    /// Cast to int when handed to native calls, so each member's position is the value the library
    /// receives.
    /// </summary>
    public enum CVAddressModifier {
      cvA16_S,
      cvA24_S_BLT,
      cvA32_S_BLT,
      cvA32_USER_MBLT,
      cvA32_S_MBLT,
      cvA64
  };
}
