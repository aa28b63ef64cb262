/*
 * Declares an exception type that adds no fields or behavior; its three constructors pass their
 * arguments straight to System.Exception.
 */
using System;
using System.ComponentModel.Composition;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    public class CreateSequenceControlException : Exception
    {
        public CreateSequenceControlException()
        {
        }

        public CreateSequenceControlException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Keeps the causing exception reachable through InnerException.
        /// </summary>
        public CreateSequenceControlException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

}
