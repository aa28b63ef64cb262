/*
 * Event arguments that carry one file path to check; the constructor sets it and FileToCheck only
 * reads it back.
 */
using torneTec.RealTimeTesting.RealTimeTestManager.Core;
using System;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
  public class StaticCodeAnalysisEventArgs : EventArgs
  {
    private string fileToCheck = "";

    public StaticCodeAnalysisEventArgs(string fileToCheck)
    {
      this.fileToCheck = fileToCheck;
    }

    public string FileToCheck
    {
      get
      {
        return fileToCheck;
      }
    }
  }
}
