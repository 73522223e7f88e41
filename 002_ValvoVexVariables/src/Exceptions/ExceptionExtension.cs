/*
 * Joins the messages of an exception and all its inner exceptions into one indented, multi-line
 * string.
 */
namespace ValvoVex.Variables.Exceptions;

public static class ExceptionExtension
{
    /// <summary>
    /// Readable message from all InnerExceptions
    /// </summary>
    /// <returns>Multi-line error string, padded (formatted) message</returns>
    public static string AllMessages(this Exception ex)
    {
        var allMessages = string.Empty;

        var currentEx = ex;
        var level = 0;

        do
        {
            var currentMessage = (currentEx.Message + "\r\n");
            // Indents by depth, one space per level: outer "A" with inner "B" gives "A\r\n B", and
            // the final Trim drops the last line break.
            allMessages += currentMessage.PadLeft(level + currentMessage.Length);
            
            currentEx = currentEx.InnerException;
            level++;
        }
        while (currentEx is not null);
        return allMessages.Trim();
    }
}
