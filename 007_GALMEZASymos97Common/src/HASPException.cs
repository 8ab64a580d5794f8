/*
 * Exception type that carries only a message, for HASP errors.
 */
using System;

namespace GALMEZA.Symos97.Common
{
    public class HASPException : Exception
    {
        public HASPException(string message)
            : base(message)
        {
        }
    }
}
