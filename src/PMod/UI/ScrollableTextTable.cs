using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace PMod.UI {
  /// <summary>
  /// A table of nRows rows showing a window onto a longer row-major list of values.
  /// </summary>
  public class ScrollableTextTable: TextTable {
    private IList<string> values = new string[0];
    private int topRow = 0;

    public ScrollableTextTable(Vector3 origin, Text template, int nRows, int nCols, float rowHeight, float colWidth, bool visible)
      : base(origin, template, nRows, nCols, rowHeight, colWidth) {
      SetVisibility(visible);
    }

    /// <summary>
    /// Null shows an empty table. New values start from the top.
    /// </summary>
    public override void SetEntryValues(IList<string> values) {
      this.values = values ?? new string[0];
      topRow = 0;
      ShowWindow();
    }

    /// <summary>
    /// Moves the window by n rows, down for positive n, no further than either end.
    /// </summary>
    public bool Scroll(int n) {
      int newTopRow = Mathf.Clamp(topRow + n, 0, LastTopRow());
      bool moved = newTopRow != topRow;
      topRow = newTopRow;
      ShowWindow();
      return moved;
    }

    public void JumpToBottom() {
      topRow = LastTopRow();
      ShowWindow();
    }

    private int LastTopRow() {
      int rows = (values.Count + nCols - 1) / nCols;
      return Math.Max(0, rows - nRows);
    }

    private void ShowWindow() {
      base.SetEntryValues(values.Skip(topRow * nCols).ToList());
    }
  }
}
