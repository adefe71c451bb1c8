using System;

namespace Example {
  /// <summary>
  /// Reads commands, one a line, from standard input (or the file named on the command line) and
  /// plays them through the game's part.
  /// </summary>
  public static class Program {
    public static void Main(string[] args) {
      var input = args.Length > 0 ? new System.IO.StreamReader(args[0]) : Console.In;
      var game = new Game(Console.Out);
      string line;
      while ((line = input.ReadLine()) != null && game.Run(line)) { }
    }
  }
}
