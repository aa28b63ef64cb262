/*
 * Declares an exception type that only forwards its constructor arguments to System.Exception.
 */
using System;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    public class VariableManagerAdapterException : Exception
    {
        /// <summary>
        /// With no message given, the base class supplies its default text.
        /// </summary>
        public VariableManagerAdapterException()
        {
        }

        public VariableManagerAdapterException(string message)
            : base(message)
        {
        }

        public VariableManagerAdapterException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
