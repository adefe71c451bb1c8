namespace PMod {
  /// <summary>
  /// Colours for rich-text tags (PModStrings.AddColor).
  /// </summary>
  public static class Colors {
    public const string RED = "red";
    public const string GREEN = "green";
    public const string GREY = "grey";
    public const string WHITE = "white";
    public const string TRANSPARENT = "#00000000";
  }
}
