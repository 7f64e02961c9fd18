/*
 * Carries the failing CVErrorCodes value alongside the decoded message, so callers can branch on
 * the code instead of parsing text.
 */
using System;

using ObsaTo.Types;

namespace ObsaTo.Exception {
  public class ObsaToDotNetWrapperException : System.Exception {
    private CVErrorCodes m_error_code;
    public ObsaToDotNetWrapperException(CVErrorCodes error_code, string error_string) : base(error_string) {
      m_error_code = error_code;
    }
    public CVErrorCodes ErrorCode { get { return m_error_code; } }
  }
}
