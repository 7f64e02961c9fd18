using System;

namespace VelteNia
{
    /// <summary>
    /// What a dialog asks the main window to update in its status bar; the flags may be combined.
    /// </summary>
    public class UpdateStatusRequestEventArgs : EventArgs
    {
        [Flags]
        public enum RequestType
        {
            LAST_ERROR = 1,
            COMUNICATION_ON = 2,
            COMUNICATION_OFF = 4
        }

        private RequestType m_request_type;

        public UpdateStatusRequestEventArgs(RequestType request_type)
        {
            m_request_type = request_type;
        }

        public RequestType Request { get { return m_request_type; } }
    }
}
