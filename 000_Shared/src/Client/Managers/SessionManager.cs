using System;

namespace Shared.Client.Managers
{
    /// <summary>
    /// Holds the state of the operator's session. The client app sets the terminal it runs on.
    /// </summary>
    public class SessionManager
    {
        public Guid? TerminalId { get; set; }
    }
}
