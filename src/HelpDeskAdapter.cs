using System.Windows.Forms;
using System.Drawing;

namespace torneTec.RealTimeTesting.RealTimeTestManager.Plugin.Implementation
{
  /// <summary>
  /// A helper class to simplify the usage of the System.Windows.Forms.Help class
  /// </summary>
  public class HelpDeskAdapter
  {
    /// <summary>
    /// The owner of the help windows when the caller gives no parent. A help window closes with
    /// its owner, so this form is kept for all calls.
    /// </summary>
    private static readonly Form owner = new Form();

    #region Methods

    /// <summary>
    /// Displays a specified Help file.
    /// </summary>
    /// <param name="url">The URL of the Help file to display.</param>
    /// <param name="parent">The parent of the Help dialog box. Specifies whether type specific base dialog
    /// (<see cref="Help.ShowHelp()"/>, <see cref="Help.ShowHelpIndex()"/>, <see cref="Help.ShowPopup()"/>) will be
    /// opened, as well as parenting floating windows in applications.</param>
    public static void ShowHelp(string url, Control parent = null)
    {
      // A caller-supplied parent is passed through unchanged and never disposed here, because it
      // stays owned by the caller.
      if (parent != null)
        Help.ShowHelp(parent, url);
      else
      {
        // The Help API needs a parent control, so a plain Form stands in when the caller gives
        // none. It is never shown, and it stays the owner of the help window.
        Help.ShowHelp(owner, url);
      }
    }

    /// <summary>
    /// Displays a specified Help file.
    /// </summary>
    /// <param name="url">The URL of the Help file to display.</param>
    /// <param name="navigator">One of the <see cref="HelpNavigator"/> values.</param>
    /// <param name="parent">The parent of the Help dialog box. Specifies whether type specific base dialog
    /// (<see cref="Help.ShowHelp()"/>, <see cref="Help.ShowHelpIndex()"/>, <see cref="Help.ShowPopup()"/>) will be
    /// opened, as well as parenting floating windows in applications.</param>
    public static void ShowHelp(string url, HelpNavigator navigator, Control parent = null)
    {
      // This uses the same parent rule as the url-only overload. The navigator chooses the help
      // view, such as the table of contents, index or search.
      if (parent != null)
        Help.ShowHelp(parent, url, navigator);
      else
      {
        // This is the owner of the url-only overload, shared by all calls.
        Help.ShowHelp(owner, url, navigator);
      }
    }

    /// <summary>
    /// Displays help for a specified topic in a help file.
    /// </summary>
    /// <param name="url">The URL of the Help file to display.</param>
    /// <param name="keyword">The keyword.</param>
    /// <param name="parent">The parent of the Help dialog box. Specifies whether type specific base dialog
    /// (<see cref="Help.ShowHelp()"/>, <see cref="Help.ShowHelpIndex()"/>, <see cref="Help.ShowPopup()"/>) will be
    /// opened, as well as parenting floating windows in applications.</param>
    public static void ShowHelp(string url, string keyword, Control parent = null)
    {
      // The keyword is passed straight to the Help class, and no check is made here for a null or
      // empty keyword.
      if (parent != null)
        Help.ShowHelp(parent, url, keyword);
      else
      {
        Help.ShowHelp(owner, url, keyword);
      }
    }

    /// <summary>
    /// Displays a specified Help file.
    /// </summary>
    /// <param name="url">The URL of the Help file to display.</param>
    /// <param name="command">One of the <see cref="HelpNavigator"/> values.</param>
    /// <param name="parameter">Additional data</param>
    /// <param name="parent">The parent of the Help dialog box. Specifies whether type specific base dialog
    /// (<see cref="Help.ShowHelp()"/>, <see cref="Help.ShowHelpIndex()"/>, <see cref="Help.ShowPopup()"/>) will be
    /// opened, as well as parenting floating windows in applications.</param>
    public static void ShowHelp(string url, HelpNavigator command, object parameter, Control parent = null)
    {
      // The parameter is handed on as an object without being checked. Its meaning depends on the
      // chosen command.
      if (parent != null)
        Help.ShowHelp(parent, url, command, parameter);
      else
      {
        Help.ShowHelp(owner, url, command, parameter);
      }
    }

    /// <summary>
    /// Displays the contents page for a Help file.
    /// </summary>
    /// <param name="url">The URL of the Help file to display.</param>
    /// <param name="parent">The parent of the Help dialog box. Specifies whether type specific base dialog
    /// (<see cref="Help.ShowHelp()"/>, <see cref="Help.ShowHelpIndex()"/>, <see cref="Help.ShowPopup()"/>) will be
    /// opened, as well as parenting floating windows in applications.</param>
    public static void ShowHelpIndex(string url, Control parent = null)
    {
      // This follows the same ownership rule: the caller's parent is used, else the shared form.
      if (parent != null)
        Help.ShowHelpIndex(parent, url);
      else
      {
        Help.ShowHelpIndex(owner, url);
      }
    }

    /// <summary>
    /// Displays a specified string in a pop-up window.
    /// </summary>
    /// <param name="caption">The <see cref="string"/> to display.</param>
    /// <param name="location">The coordinates where the window is to be displayed.</param>
    /// <param name="parent">The parent of the Help dialog box. Specifies whether type specific base dialog
    /// (<see cref="Help.ShowHelp()"/>, <see cref="Help.ShowHelpIndex()"/>, <see cref="Help.ShowPopup()"/>) will be
    /// opened, as well as parenting floating windows in applications.</param>
    public static void ShowPopup(string caption, Point location, Control parent = null)
    {
      // The location is passed through as given, with no conversion or clamping here.
      if (parent != null)
        Help.ShowPopup(parent, caption, location);
      else
      {
        // The pop-up is owned by the shared form when no parent is given.
        Help.ShowPopup(owner, caption, location);
      }
    }

    #endregion
  }
}
