/*
 * Declares an exception type that adds nothing to System.Exception; its constructors forward an
 * optional message and inner exception to the base class.
 */
using System;
using System.Windows.Forms;

using System.ComponentModel.Composition;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    public class PlatformManagerAdapterException : Exception
    {
        public PlatformManagerAdapterException()
        {
        }

        public PlatformManagerAdapterException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Callers can wrap a lower-level failure here without losing it.
        /// </summary>
        public PlatformManagerAdapterException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

}
