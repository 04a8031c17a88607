/*
 * Flattens an exception chain into text, with one entry per exception down the InnerException
 * links. Each entry is indented four spaces more than the previous one, so the second inner
 * exception starts at eight spaces.
 */
using System;
using Utils.Text;

namespace Utils.ExceptionHandling
{
    public static class ExceptionParsing
    {
        public static string FlatMessage(this Exception exception, bool printStackTrace)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            Exception iteratingException = exception;
            int indent = 0;
            while (iteratingException != null)
            {
                // Indent already ends each line with a newline, so AppendLine adds a blank line
                // after each entry.
                sb.AppendLine(iteratingException.Message.Indent(indent * 4));
                if (printStackTrace) sb.AppendLine(iteratingException.StackTrace.Indent(indent * 4));
                iteratingException = iteratingException.InnerException;
                indent++;
            }
            return sb.ToString();
        }
    }
}
