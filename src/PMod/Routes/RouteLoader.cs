using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using DefineEnum;

namespace PMod.Routes {
  /// <summary>
  /// For each run, the missions it plays and the prop name indices each must attach.
  /// </summary>
  public class Route {
    private Dictionary<RUN, Dictionary<GAMEINFO_MIS, int[]>> runs = new Dictionary<RUN, Dictionary<GAMEINFO_MIS, int[]>>();

    /// <summary>
    /// Reads an embedded resource with one line per run and mission: RUN, GAMEINFO_MIS name and
    /// comma-separated prop name indices, tab-separated. Blank lines are skipped.
    /// </summary>
    public Route(string resourceName) {
      using (var reader = new StreamReader(typeof(RouteLoader).Assembly.GetManifestResourceStream(resourceName))) {
        string line;
        while ((line = reader.ReadLine()) != null) {
          if (line.Trim() == "") continue;
          var words = line.Trim().Split('\t');
          var run = (RUN) Enum.Parse(typeof(RUN), words[0]);
          var mission = (GAMEINFO_MIS) Enum.Parse(typeof(GAMEINFO_MIS), words[1]);
          if (!runs.ContainsKey(run)) runs[run] = new Dictionary<GAMEINFO_MIS, int[]>();
          runs[run][mission] = words[2].Split(',').Select(int.Parse).ToArray();
        }
      }
    }

    /// <summary>
    /// Empty for a run the route does not list.
    /// </summary>
    public Dictionary<GAMEINFO_MIS, int[]> GetRunRoute(RUN run) {
      return runs.TryGetValue(run, out var route) ? route : new Dictionary<GAMEINFO_MIS, int[]>();
    }
  }

  public class RouteLoader : SingletonMonoBehaviour<RouteLoader> {
    public Route route1438 = new Route("route1438.txt");
  }
}
