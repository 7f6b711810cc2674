namespace Cyravex.Base.SelectionTool
{
  /// <summary>
  ///   Collection of application texts.
  /// </summary>
  public struct ApplicationTextIds
  {
    /// <summary>
    ///   Application module related texts.
    /// </summary>
    public struct Application
    {
      /// <summary>
      ///   Displays a text that indicates from which application this SGA has been opened.
      /// </summary>
      public const string CalledFrom = "Application.CalledFrom";

      /// <summary>
      ///   Key of name field inside of the defaultvalues.txt (App.ini future versions)
      ///   this text is used as fallback if no name is set inside the defaultvalues.
      /// </summary>
      public const string Self = "Application";

      /// <summary>
      /// Keys for the application error dialog title and for the message about a file in use.
      /// </summary>
      public struct Error
      {
        public const string Title = "Application.Error";
        public const string FileInUse = "Application.Error.FileInUse";
      }
    }

    /// <summary>
    /// Key of the name given to a new solution when none is entered.
    /// </summary>
    public struct Solution
    {
      public const string DefaultName = "SGA.DefaultSolutionName";
    }
  }
}
