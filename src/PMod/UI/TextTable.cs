using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace PMod.UI {
  /// <summary>
  /// Copies of a template text laid out in rows and columns from the origin: rows go down by their
  /// heights, columns right by their widths. Values and cell indices are row-major.
  /// </summary>
  public class TextTable {
    public List<Text> entries = new List<Text>();
    protected int nRows;
    protected int nCols;
    private float[] rowHeights;
    private float[] colWidths;

    public TextTable(Vector3 origin, Text template, int nRows, int nCols, float rowHeight, float colWidth)
      : this(origin, template, nRows, nCols, Enumerable.Repeat(rowHeight, nRows).ToArray(), Enumerable.Repeat(colWidth, nCols).ToArray()) {
    }

    public TextTable(Vector3 origin, Text template, int nRows, int nCols, float[] rowHeights, float[] colWidths) {
      this.nRows = nRows;
      this.nCols = nCols;
      this.rowHeights = rowHeights;
      this.colWidths = colWidths;
      for (int i = 0; i < nRows * nCols; i++) {
        entries.Add(GameObject.Instantiate(template.gameObject, template.transform.parent).GetComponent<Text>());
      }
      SetTablePosition(origin);
    }

    public void SetTablePosition(Vector3 origin) {
      float y = origin.y;
      for (int row = 0; row < nRows; row++) {
        float x = origin.x;
        for (int col = 0; col < nCols; col++) {
          entries[row * nCols + col].transform.position = new Vector3(x, y, origin.z);
          x += colWidths[col];
        }
        y -= rowHeights[row];
      }
    }

    /// <summary>
    /// Cells past the values are emptied; values past the cells are not shown.
    /// </summary>
    public virtual void SetEntryValues(IList<string> values) {
      for (int i = 0; i < entries.Count; i++) {
        entries[i].text = i < values.Count ? values[i] : "";
      }
    }

    public void SetEntryValue(int index, string value) {
      entries[index].text = value;
    }

    public void SetVisibility(bool visible) {
      entries.ForEach(entry => entry.gameObject.SetActive(visible));
    }
  }
}
