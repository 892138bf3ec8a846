// Stand-in for the maker's Windows log-on as another user: it logs on no one and does nothing.
namespace QuaretoClassLibrary.Security.Principal.WindowsIdentity
{
    using System;

    /// <summary>
    /// Stand-in: the code inside its using block runs as the current user.
    /// </summary>
    public sealed class Impersonation : IDisposable
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Impersonation"/> class.
        /// </summary>
        /// <param name="userName">The user name.</param>
        /// <param name="password">The password.</param>
        public Impersonation(string userName, string password)
        {
        }

        /// <summary>
        /// Ends the impersonation.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
