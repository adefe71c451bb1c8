/*
 * Static helpers shared across the mod. They map missions to and from their eternal counterparts
 * and look up positions in the PModConstants name and index tables. They also cover list and
 * nullable-int arithmetic, random picks, and converting a katamari diameter into a loading-area
 * index.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using DefineEnum;

using UnityEngine;

using PMod.Category;
using PMod.Overworld.UI;
using PMod.Save;
using PMod.Simulation;

namespace PMod {
  internal static class PModUtil {
    private static GlobalWork gWork = SingletonMonoBehaviour<GlobalWork>.Instance;
    private static System.Random random = new System.Random();

    /// <summary>
    /// MAS4, MAS8 and MTM map to ETERNAL1–3, and NonEternalVersion reverses that mapping; any other
    /// mission yields null.
    /// </summary>
    public static GAMEINFO_MIS? EternalVersion(GAMEINFO_MIS mission) {
      switch (mission) {
        case GAMEINFO_MIS.MAS4: return GAMEINFO_MIS.ETERNAL1;
        case GAMEINFO_MIS.MAS8: return GAMEINFO_MIS.ETERNAL2;
        case GAMEINFO_MIS.MTM:  return GAMEINFO_MIS.ETERNAL3;
        default:                return null;
      }
    }
    public static GAMEINFO_MIS? NonEternalVersion(GAMEINFO_MIS mission) {
      switch (mission) {
        case GAMEINFO_MIS.ETERNAL1:  return GAMEINFO_MIS.MAS4;
        case GAMEINFO_MIS.ETERNAL2:  return GAMEINFO_MIS.MAS8;
        case GAMEINFO_MIS.ETERNAL3:  return GAMEINFO_MIS.MTM;
        default:                     return null;
      }
    }

    /// <summary>
    /// These four lookups return the first matching position, or -1 when the name or index is not
    /// in the table.
    /// </summary>
    public static int GetTexOogumaIndex(string monoName) {
      return PModConstants.ursaMonoNames.FindIndex(name => name == monoName);
    }
    public static int GetTexOogumaIndex(int u16MonoNameIndex) {
      return PModConstants.ursaMonoNameIndices.FindIndex(idx => idx == u16MonoNameIndex);
    }
    public static int GetTexOusiIndex(string monoName) {
      return PModConstants.taurusMonoNames.FindIndex(name => name == monoName);
    }
    public static int GetTexOusiIndex(int u16MonoNameIndex) {
      return PModConstants.taurusMonoNameIndices.FindIndex(idx => idx == u16MonoNameIndex);
    }

    /// <summary>
    /// After a length check the lists are compared as sets, so repeats are not counted: [1,1,2] and
    /// [1,2,2] give true.
    /// </summary>
    public static bool SameElements(List<int> a, List<int> b) {
      if (a.Count != b.Count) return false;
      return new HashSet<int>(a).SetEquals(new HashSet<int>(b));
    }
    public static T Sample<T>(T[] array) {
      // random.Next(n) returns a value from 0 to n-1, so an empty array indexes out of range.
      return array[random.Next(array.Length)];
    }
    /// <summary>
    /// A null sorts before any value, and two values give their difference: 3 against 5 gives -2.
    /// </summary>
    public static int CompareNullableInts(int? self, int? other) {
      if (self == other) return 0;
      if (self == null)  return -1;
      if (other == null) return 1;
      return (int) self - (int) other;
    }
    public static int? AddNullableInts(int? a, int? b) {
      return (a != null && b != null) ? ((int) a) + ((int)b) : (int?) null;
    }

    public static int GetMonoNameIndex(Entity_mononame.Param param) {
      // Parses the last four characters of TEXT_ID1 as a number and makes it zero-based; an ID
      // ending in 0012 gives 11.
      return int.Parse(param.TEXT_ID1.Substring(param.TEXT_ID1.Length - 4)) - 1;
    }
    public static int ControlIndexToNameIndex(int monoControlIndex) {
      return gWork.listProp[monoControlIndex].u16MonoNameIdx;
    }

    public static COUSIN_TAG RandomCousin() {
      // Randomizes all cousins except Manny (i.e. all cousins EXCEPT CousinO)
      return (COUSIN_TAG) random.Next(1, 24);
    }
    public static KATAMARI_MODEL_TAG RandomKatamariModel() {
      // Next(1, 24) yields 1 to 23, so value 0 is never picked.
      return (KATAMARI_MODEL_TAG) random.Next(1, 24);
    }
    /// <summary>
    /// Returns the index of the first threshold the diameter is below, or sizes.Length if it is at
    /// or above them all. With sizes {10, 50, 200}, a diameter of 5 gives 0, 30 gives 1 and 300
    /// gives 3. Missions absent from AREA_LOAD_SIZES give 0.
    /// </summary>
    public static int LoadingAreaFromDiameter(GAMEINFO_MIS mission, float diameter) {
      PModConstants.AREA_LOAD_SIZES.TryGetValue(mission, out var sizes);
      if (sizes == null || diameter < sizes[0]) return 0;
      for (int sizeIndex = 0; sizeIndex < sizes.Length; sizeIndex++) {
        if (diameter < sizes[sizeIndex]) return sizeIndex;
      }
      return sizes.Length;
    }
    /// <summary>
    /// Uses the first occurrence of input and wraps the last index back to 0; -1 means input was
    /// not found.
    /// </summary>
    public static int CircularNextIndex<T>(List<T> list, T input) {
      var idx = list.IndexOf(input);
      if (idx == -1) return -1;
      return idx == list.Count - 1 ? 0 : idx + 1;
    }
  }
}
