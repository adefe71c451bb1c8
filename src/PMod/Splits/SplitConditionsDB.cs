using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

using PMod.Save;

namespace PMod.Splits {
  /// <summary>
  /// Split conditions per collection and run. SWIRL_SIZES gives every mission with area-load sizes
  /// one SIZE split per size. CUSTOM comes from CUSTOM_SPLITS_FILE in the save folder, reread when
  /// the mod options change: runs separated by blank lines, each a run line as
  /// RunID.FromSplitsLine reads it, then one split a line, tab-separated: id, SPLIT_CONDITION_TAG,
  /// value (comma-separated numbers for POSITION: x,y,z,distance) and optionally a COMPARISON.
  /// </summary>
  public class SplitConditionsDB : SingletonMonoBehaviour<SplitConditionsDB> {
    public const string CUSTOM_SPLITS_FILE = "customSplits.txt";

    private EventBus eventBus = SingletonMonoBehaviour<EventBus>.Instance;

    private Dictionary<RunID, List<SplitCondition>> customSplits = new Dictionary<RunID, List<SplitCondition>>();

    public SplitConditionsDB() {
      LoadCustomSplits();
      eventBus.On(MOD_OPTIONS_EVENT.MOD_OPTIONS_CHANGED, GetType().ToString(), 0, (ModOptionsSaveData modOptions) => LoadCustomSplits());
    }

    public bool SplitsExist(SPLITS_COLL_TAG collection, RunID runId) {
      return GetSplitConditions(collection, runId).Count > 0;
    }

    /// <summary>
    /// Null when the run has no split with this id.
    /// </summary>
    public SplitCondition GetSplitCondition(SPLITS_COLL_TAG collection, RunID runId, string id) {
      return GetSplitConditions(collection, runId).FirstOrDefault(sc => sc.id == id);
    }

    /// <summary>
    /// The run's conditions in split order; empty when it has none.
    /// </summary>
    public List<SplitCondition> GetSplitConditions(SPLITS_COLL_TAG collection, RunID runId) {
      if (collection == SPLITS_COLL_TAG.CUSTOM) {
        return customSplits.TryGetValue(runId, out var custom) ? custom : new List<SplitCondition>();
      }
      var res = new List<SplitCondition>();
      if (PModConstants.AREA_LOAD_SIZES.TryGetValue(runId.mission, out var sizes)) {
        foreach (var cm in sizes) {
          res.Add(new SplitCondition(PModStrings.MmToString((int)(cm * 10)), SPLIT_CONDITION_TAG.SIZE, new float[] { cm }, COMPARISON.IGT));
        }
      }
      return res;
    }

    private void LoadCustomSplits() {
      customSplits = new Dictionary<RunID, List<SplitCondition>>();
      string path = Path.Combine(Application.persistentDataPath, CUSTOM_SPLITS_FILE);
      if (!File.Exists(path)) return;
      List<SplitCondition> run = null;
      foreach (var line in File.ReadAllLines(path)) {
        if (line.Trim() == "") {
          run = null;
        } else if (run == null) {
          run = new List<SplitCondition>();
          customSplits[RunID.FromSplitsLine(line.Trim())] = run;
        } else {
          var words = line.Trim().Split('\t');
          var condition = (SPLIT_CONDITION_TAG) Enum.Parse(typeof(SPLIT_CONDITION_TAG), words[1]);
          var values = words[2].Split(',').Select(v => float.Parse(v, CultureInfo.InvariantCulture)).ToArray();
          var comparison = words.Length > 3 ? (COMPARISON) Enum.Parse(typeof(COMPARISON), words[3]) : COMPARISON.IGT;
          run.Add(new SplitCondition(words[0], condition, values, comparison));
        }
      }
    }
  }
}
