namespace ObsaTo.Types {
  /// <summary>
  /// Codes coming back from the native library are cast straight to this enum, so member order
  /// fixes each numeric value and must never be rearranged; cvSuccess has to stay first at zero,
  /// since every wrapper method treats anything other than cvSuccess as a failure.
  /// </summary>
  public enum CVErrorCodes {
    cvSuccess,                           /* success in operation               */
    cvBusError,                          /* bus error during transfer          */
    cvCommError,                         /* communication error                */
    cvGenericError,                      /* unspecified error                  */
    cvInvalidParam,                      /* invalid param in function call     */
    cvTimeoutError,                      /* timeout expired                    */
    cvAlreadyOpenError,                  /* device is already opened           */
    cvDeviceNotFound,                    /* device not found in system         */
    cvMaxBoardCountError,                /* maximum number of device reached   */
    cvDeviceNotSupported,                /* function not supported by firmware */
    cvNotSupported,                      /* unsupported function/not available */
    cvUnmapError,                        /* VMEbus Unmap() failed              */
    cvVMEMapError,                       /* VMEbus map failed                  */
    cvDevIsBusy,                         /* Device is busy                     */
    /// <summary>
    /// Sentinel that counts the members above rather than naming an error; new codes go before it.
    /// </summary>
    cvNumberErr

 };
}
