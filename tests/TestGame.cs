using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PMod.Tests {
  /// <summary>
  /// The game's part run in-process, as the player runs it: a fresh engine, the mod started in a
  /// save folder of the test's own, then commands typed one a line.
  /// </summary>
  public class TestGame : IDisposable {
    public readonly string saveFolder;
    public Game game;
    private StringWriter output;

    public TestGame(string saveFolder = null) {
      this.saveFolder = saveFolder ?? Directory.CreateTempSubdirectory("pmod-test-").FullName;
      Directory.SetCurrentDirectory(this.saveFolder);
      Start();
    }

    /// <summary>
    /// Starts the program afresh on the same save folder, as a second run of the game does.
    /// </summary>
    public void Start() {
      Engine.Reset();
      output = new StringWriter();
      game = new Game(output);
    }

    /// <summary>
    /// Runs the commands and returns what they printed.
    /// </summary>
    public string Run(params string[] lines) {
      output.GetStringBuilder().Clear();
      foreach (var line in lines) game.Run(line);
      return output.ToString();
    }

    public List<string> Screen() {
      return game.ScreenTexts();
    }

    public string SaveFile() {
      return File.ReadAllText(Path.Combine(saveFolder, "PModSave.xml"));
    }

    public void Dispose() {
      Directory.SetCurrentDirectory(Path.GetTempPath());
      Directory.Delete(saveFolder, true);
    }
  }
}
