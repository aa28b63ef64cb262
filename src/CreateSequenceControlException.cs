using System;
using System.ComponentModel.Composition;

using RealTimeTestManager.Plugin.Contracts;
using torneTec.RealTimeTesting.TestExecution.TestConfiguration;
using torneTec.Model.TestAutomation.PlatformManagement;
using torneTec.Model.TestAutomation.TestConfiguration;
using torneTec.RealTimeTesting.TestExecution.TestAutomation.TestConfiguration;
using torneTec.RealTimeTesting.TestExecution.TestAutomation.Services.Default;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
    /// <summary>
    /// Thrown when building a sequence control fails. The parameterless constructor leaves the
    /// default Exception message, so pass a message or inner exception whenever the cause is known.
    /// </summary>
    public class CreateSequenceControlException : Exception
    {
        public CreateSequenceControlException()
        {
        }

        public CreateSequenceControlException(string message)
            : base(message)
        {
        }

        public CreateSequenceControlException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }

}
