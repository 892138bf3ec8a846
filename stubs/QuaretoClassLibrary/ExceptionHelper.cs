// Replacement for the maker's QuaretoClassLibrary ExceptionHelper: only the member that src/ calls.
namespace QuaretoClassLibrary.Diagnostics.Error
{
    using System;
    using System.Text;

    /// <summary>
    /// Helpers for reporting exceptions.
    /// </summary>
    public static class ExceptionHelper
    {
        /// <summary>
        /// Gets the messages of the exception and of all its inner exceptions.
        /// </summary>
        /// <param name="exception">The exception.</param>
        /// <returns>The messages, outermost first, separated by " ---> ".</returns>
        public static string GetFullExceptionMessage(Exception exception)
        {
            var message = new StringBuilder();
            for (Exception current = exception; current != null; current = current.InnerException)
            {
                if (message.Length > 0)
                {
                    message.Append(" ---> ");
                }

                message.Append(current.Message);
            }

            return message.ToString();
        }
    }
}
