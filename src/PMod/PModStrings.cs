using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using DefineEnum;

using PMod;
using PMod.Category;

/// <summary>
/// The mod's texts and formatting. PMOD_nnn ids come from the mod's table (Data/strings.txt, one
/// "id TAB text" a line); any other id is the game's own text id.
/// </summary>
public class PModStrings : SingletonMonoBehaviour<PModStrings> {
  private const int FRAMES_PER_SECOND = 30;
  private static readonly Dictionary<string, string> modStrings = LoadModStrings();

  private static Dictionary<string, string> LoadModStrings() {
    var res = new Dictionary<string, string>();
    using (var reader = new StreamReader(typeof(PModStrings).Assembly.GetManifestResourceStream("strings.txt"))) {
      string line;
      while ((line = reader.ReadLine()) != null) {
        var words = line.Split('\t');
        if (words.Length == 2) res[words[0]] = words[1];
      }
    }
    return res;
  }

  /// <summary>
  /// An unknown PMOD id comes back as the id itself.
  /// </summary>
  public static string GetLocalString(string id) {
    if (!id.StartsWith("PMOD_")) return GameText.Get(id);
    return modStrings.TryGetValue(id, out var text) ? text : id;
  }

  public static string AddColor(string color, string text) {
    return $"<color={color}>{text}</color>";
  }

  /// <summary>
  /// M:SS.hh at 30 frames a second; minutes are left out under one minute ("05.37"). Hundredths
  /// are rounded (1 frame = .03, 2 frames = .07), which TimeScore.ParseImport reads back to the
  /// same frame.
  /// </summary>
  public static string ConvertFramesToString(int frames) {
    return ConvertFramesToString(frames, TIMER_FORMAT_TAG.HUNDREDTHS);
  }

  public static string ConvertFramesToString(int frames, TIMER_FORMAT_TAG format) {
    int minutes = frames / (60 * FRAMES_PER_SECOND);
    int seconds = frames / FRAMES_PER_SECOND % 60;
    int subFrames = frames % FRAMES_PER_SECOND;
    string str = minutes > 0 ? $"{minutes}:{seconds:D2}" : $"{seconds:D2}";
    switch (format) {
      case TIMER_FORMAT_TAG.SECONDS:
        return str;
      case TIMER_FORMAT_TAG.TENTHS:
        return $"{str}.{subFrames / 3}";
      default:
        return $"{str}.{(subFrames * 10 + 1) / 3:D2}";
    }
  }

  /// <summary>
  /// "+" when behind, "-" when ahead; green when time was gained, red when not.
  /// </summary>
  public static string ConvertFramesToDelta(int frames, bool gained) {
    string sign = frames < 0 ? "-" : "+";
    return AddColor(gained ? Colors.GREEN : Colors.RED, sign + ConvertFramesToString(Math.Abs(frames)));
  }

  /// <summary>
  /// H:MM:SS, whole seconds.
  /// </summary>
  public static string ConvertFramesToPlaytimeString(int frames) {
    int seconds = frames / FRAMES_PER_SECOND;
    return $"{seconds / 3600}:{seconds / 60 % 60:D2}:{seconds % 60:D2}";
  }

  /// <summary>
  /// "1m23cm4mm", leaving out zero parts ("1m", "5cm", "1m4mm"); zero is "0mm". SizeScore.ParseImport
  /// reads it back.
  /// </summary>
  public static string MmToString(int mm) {
    int m = mm / 1000, cm = mm / 10 % 100, rest = mm % 10;
    string str = (m > 0 ? $"{m}m" : "") + (cm > 0 ? $"{cm}cm" : "");
    return rest > 0 || str == "" ? $"{str}{rest}mm" : str;
  }

  /// <summary>
  /// Mission names are PMOD_1nn, nn being the mission's number.
  /// </summary>
  public static string GetLocalMissionName(GAMEINFO_MIS mission) {
    return GetLocalString($"PMOD_{100 + (int)mission}");
  }

  public static string GetLocalCategoryName(RunID runId) {
    return CategoryHelper.GetCategoryInstance(runId.category).GetName(runId);
  }

  public static string GetLocalCategoryBaseName(CATEGORY_TAG category) {
    return CategoryHelper.GetCategoryInstance(category).GetBaseName();
  }

  public static string GetLocalRunIDName(RunID runId) {
    return $"{GetLocalMissionName(runId.mission)} - {GetLocalCategoryName(runId)}";
  }

  public static string GetPropNameStringID(int u16MonoNameIdx) {
    return Entity_mononame.list[u16MonoNameIdx].TEXT_ID1;
  }

  public static string GetLocalPropName(int u16MonoNameIdx) {
    return GetLocalPropTrueName(u16MonoNameIdx);
  }

  /// <summary>
  /// The game's own name for the prop.
  /// </summary>
  public static string GetLocalPropTrueName(int u16MonoNameIdx) {
    return GetLocalString(GetPropNameStringID(u16MonoNameIdx));
  }

  /// <summary>
  /// The name, followed by "#index" when another prop has the same name.
  /// </summary>
  public static string GetLocalPropUniqueName(int u16MonoNameIdx) {
    string name = GetLocalPropName(u16MonoNameIdx);
    bool shared = Enumerable.Range(0, Entity_mononame.list.Count).Any(i => i != u16MonoNameIdx && GetLocalPropName(i) == name);
    return shared ? $"{name} #{u16MonoNameIdx}" : name;
  }
}
