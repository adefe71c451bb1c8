using System;
using UnityEngine;

using PMod.Gameplay;
using PMod.Score;

namespace PMod.Splits {
  /// <summary>
  /// One split: its id and the condition that takes it. values holds the condition's numbers:
  /// SIZE the diameter in cm, OBJECT_TYPE a prop name index, OBJECT_INDEX a control prop index,
  /// POSITION x, y, z and the distance.
  /// </summary>
  public class SplitCondition {
    public string id;
    public SPLIT_CONDITION_TAG condition;
    public float[] values;
    public COMPARISON comparison;

    public SplitCondition(string id, SPLIT_CONDITION_TAG condition, float[] values, COMPARISON comparison) {
      this.id = id;
      this.condition = condition;
      this.values = values;
      this.comparison = comparison;
    }

    public bool IsMet() {
      var gameplay = SingletonMonoBehaviour<PModGameplay>.Instance;
      switch (condition) {
        case SPLIT_CONDITION_TAG.SIZE:
          return gameplay.CurrentDiameterCm() >= values[0];
        case SPLIT_CONDITION_TAG.OBJECT_TYPE:
          return gameplay.HasObjectTypeAttached((int) values[0]);
        case SPLIT_CONDITION_TAG.OBJECT_INDEX:
          return gameplay.AttachedObjectOrder().Contains((int) values[0]);
        case SPLIT_CONDITION_TAG.POSITION:
          Vector3 d = SingletonMonoBehaviour<GlobalWork>.Instance.katamariPosition - new Vector3(values[0], values[1], values[2]);
          return d.x * d.x + d.y * d.y + d.z * d.z <= values[3] * values[3];
      }
      return false;
    }

    /// <summary>
    /// Positive when the active run is behind the comparison, in the frames this split compares.
    /// </summary>
    public int ComputeDelta(GameTime active, GameTime comparison) {
      if (this.comparison == COMPARISON.CONTROL) {
        return active.controlFrames - comparison.controlFrames;
      }
      return active.igtFrames - comparison.igtFrames;
    }
  }
}
