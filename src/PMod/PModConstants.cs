using System.Collections.Generic;
using System.Linq;

using DefineEnum;

namespace PMod {
  /// <summary>
  /// The game's facts the categories rest on.
  /// </summary>
  public static class PModConstants {
    /// <summary>
    /// The ten star-and-moon missions, in the order the player meets them.
    /// </summary>
    public static readonly GAMEINFO_MIS[] rtaMissions = {
      GAMEINFO_MIS.MAS1, GAMEINFO_MIS.MAS2, GAMEINFO_MIS.MAS3, GAMEINFO_MIS.MAS4, GAMEINFO_MIS.MAS5,
      GAMEINFO_MIS.MAS6, GAMEINFO_MIS.MAS7, GAMEINFO_MIS.MAS8, GAMEINFO_MIS.MAS9, GAMEINFO_MIS.MTM,
    };
    private static readonly GAMEINFO_MIS[] constellationMissions = {
      GAMEINFO_MIS.CANCER, GAMEINFO_MIS.CYGNUS, GAMEINFO_MIS.CORONA, GAMEINFO_MIS.PISCES, GAMEINFO_MIS.VIRGO,
      GAMEINFO_MIS.URSA, GAMEINFO_MIS.GEMINI, GAMEINFO_MIS.TAURUS, GAMEINFO_MIS.NORTH_STAR,
    };
    /// <summary>
    /// The eternal missions run without a clock.
    /// </summary>
    public static readonly GAMEINFO_MIS[] missionsWithoutClock = {
      GAMEINFO_MIS.ETERNAL1, GAMEINFO_MIS.ETERNAL2, GAMEINFO_MIS.ETERNAL3,
    };
    public static readonly GAMEINFO_MIS[] missionsWithClock = rtaMissions.Concat(constellationMissions).ToArray();
    public static readonly GAMEINFO_MIS[] allMissions = missionsWithClock.Concat(missionsWithoutClock).ToArray();

    public static readonly GAMEINFO_MIS[] themeObjectMissions = {
      GAMEINFO_MIS.CANCER, GAMEINFO_MIS.CYGNUS, GAMEINFO_MIS.CORONA, GAMEINFO_MIS.PISCES, GAMEINFO_MIS.VIRGO,
      GAMEINFO_MIS.GEMINI,
    };
    /// <summary>
    /// Theme objects needed to clear each theme-object mission.
    /// </summary>
    public static readonly Dictionary<GAMEINFO_MIS, int> themeObjectGoals = new Dictionary<GAMEINFO_MIS, int> {
      { GAMEINFO_MIS.CANCER, 20 }, { GAMEINFO_MIS.CYGNUS, 30 }, { GAMEINFO_MIS.CORONA, 15 },
      { GAMEINFO_MIS.PISCES, 40 }, { GAMEINFO_MIS.VIRGO, 25 }, { GAMEINFO_MIS.GEMINI, 20 },
    };
    /// <summary>
    /// Theme objects placed in each theme-object mission; never below its goal.
    /// </summary>
    public static readonly Dictionary<GAMEINFO_MIS, int> themeObjectMaxes = new Dictionary<GAMEINFO_MIS, int> {
      { GAMEINFO_MIS.CANCER, 60 }, { GAMEINFO_MIS.CYGNUS, 120 }, { GAMEINFO_MIS.CORONA, 40 },
      { GAMEINFO_MIS.PISCES, 150 }, { GAMEINFO_MIS.VIRGO, 80 }, { GAMEINFO_MIS.GEMINI, 70 },
    };

    /// <summary>
    /// The cousin props of Ursa and Taurus (prop name indices), in the order of the game's cousin
    /// images (StartsMover._uiCommon.GetTexOoguma / GetTexOusi).
    /// </summary>
    public static readonly List<int> ursaMonoNameIndices = new List<int> { 468, 469, 470, 471, 472, 730, 877, 1002, 1115, 1242 };
    public static readonly List<int> taurusMonoNameIndices = new List<int> { 486, 487, 488, 489, 490, 646, 731, 856, 882, 958, 1358 };
    public static readonly List<string> ursaMonoNames = ursaMonoNameIndices.Select(PModStrings.GetLocalPropTrueName).ToList();
    public static readonly List<string> taurusMonoNames = taurusMonoNameIndices.Select(PModStrings.GetLocalPropTrueName).ToList();

    /// <summary>
    /// Ball diameters (cm), ascending, at which the game loads the mission's next area.
    /// </summary>
    public static readonly Dictionary<GAMEINFO_MIS, float[]> AREA_LOAD_SIZES = new Dictionary<GAMEINFO_MIS, float[]> {
      { GAMEINFO_MIS.MAS1, new float[] { 8, 15 } },
      { GAMEINFO_MIS.MAS2, new float[] { 20, 40 } },
      { GAMEINFO_MIS.MAS3, new float[] { 35, 60 } },
      { GAMEINFO_MIS.MAS4, new float[] { 50, 100 } },
      { GAMEINFO_MIS.MAS5, new float[] { 100, 200 } },
      { GAMEINFO_MIS.MAS6, new float[] { 150, 300, 500 } },
      { GAMEINFO_MIS.MAS7, new float[] { 300, 600, 1000 } },
      { GAMEINFO_MIS.MAS8, new float[] { 500, 1000, 2000 } },
      { GAMEINFO_MIS.MAS9, new float[] { 800, 1500, 3000 } },
      { GAMEINFO_MIS.MTM, new float[] { 1000, 5000, 20000, 100000 } },
      { GAMEINFO_MIS.ETERNAL1, new float[] { 50, 100 } },
      { GAMEINFO_MIS.ETERNAL2, new float[] { 500, 1000, 2000 } },
      { GAMEINFO_MIS.ETERNAL3, new float[] { 1000, 5000, 20000, 100000 } },
    };
  }
}
