/*
 * Pairs a mission with a category, with value equality and hashing so it can serve as a dictionary
 * key, and converts to and from tab-separated text.
 */
using System;
using DefineEnum;

using PMod.Category;
using PMod.Score;

namespace PMod {
  // represents a mission + category pair
  public class RunID {
    public GAMEINFO_MIS mission;
    public CATEGORY_TAG category;

    public RunID() {}
    public RunID(GAMEINFO_MIS mission, CATEGORY_TAG category) {
      this.mission = mission;
      this.category = category;
    }

    public SCORE_TAG GetScoreTag() {
      return CategoryHelper.GetCategoryScoreTag(category);
    }

    public override bool Equals(Object other) {
      // The runtime types must match exactly, so an instance of a subclass never equals a plain
      // RunID.
      if (other == null || !GetType().Equals(other.GetType())) return false;
      var otherRunId = (RunID) other;
      return mission == otherRunId.mission && category == otherRunId.category;
    }
    public override int GetHashCode() {
      // For example, mission 3 with category 2 hashes to 302.
      return (100 * (int) mission) + (int) category;
    }

    public static RunID FromSplitsLine(string line) {
      var words = line.Split('\t');
      // A line without a tab falls back to the ANY category, and any words after the second are
      // ignored.
      return words.Length != 1 ? FromStrings(words[0], words[1]) :
        FromStrings(words[0], CATEGORY_TAG.ANY.ToString());
    }
    public static RunID FromStrings(string missionStr) {
      return FromStrings(missionStr, CATEGORY_TAG.ANY.ToString());
    }
    public static RunID FromStrings(string missionStr, string categoryStr) {
      // The name is parsed against GAMEINFO_MIS_ORIG and the result is cast by value to
      // GAMEINFO_MIS; Enum.Parse throws on an unknown name.
      var mission = (GAMEINFO_MIS) Enum.Parse(typeof(GAMEINFO_MIS_ORIG), missionStr);
      var category = (CATEGORY_TAG) Enum.Parse(typeof(CATEGORY_TAG), categoryStr);
      return new RunID(mission, category);
    }
    public string ToSplitsLine() {
      return String.Format("{0}\t{1}", mission.ToString(), category.ToString());
    }
  }
}
