namespace ObsaTo.Types {
    /// <summary>
    /// Cast to int when handed to native calls, so each member's value is the one the library
    /// receives; the first six take their position.
    /// </summary>
    public enum CVAddressModifier {
      cvA16_S,
      cvA24_S_BLT,
      cvA32_S_BLT,
      cvA32_USER_MBLT,
      cvA32_S_MBLT,
      cvA64,
      cvA16_U = 0x29,
      cvA24_U_DATA = 0x39,
      cvA32_U_DATA = 0x09
  };
}
