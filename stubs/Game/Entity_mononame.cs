// Stand-in for the game's prop table (one row per prop name index) and for the game's localised
// text. Only a few props have a name here; any other row's text id has no text.
using System.Collections.Generic;
using System.Linq;

public class Entity_mononame {
  public class Param {
    /// <summary>
    /// The prop's name text id; its last four characters are the one-based prop name index.
    /// </summary>
    public string TEXT_ID1;
  }

  private const int ROWS = 1438;

  /// <summary>
  /// The row at index i is the prop with name index i.
  /// </summary>
  public static readonly List<Param> list = Enumerable.Range(0, ROWS).Select(i => new Param { TEXT_ID1 = $"MONO_NAME_{i + 1:D4}" }).ToList();

  /// <summary>
  /// English names by prop name index: some ordinary props, the rings, and the Ursa and Taurus
  /// props the mod's categories name. 50 and 51 share a name.
  /// </summary>
  internal static readonly Dictionary<int, string> names = new Dictionary<int, string> {
    { 0, "Thumbtack" }, { 1, "Eraser" }, { 2, "Die" }, { 3, "Battery" }, { 4, "Mahjong Tile" },
    { 5, "Caramel" }, { 6, "Coin" }, { 7, "Button" }, { 8, "Sweet Potato" }, { 9, "Matchstick" },
    { 50, "Ring" }, { 51, "Ring" }, { 52, "Gold Ring" }, { 53, "Diamond Ring" },
    { 468, "Teddy Bear" }, { 469, "Bear Cub" }, { 470, "Polar Bear" }, { 471, "Big Bear" },
    { 472, "Kintaro Bear" }, { 730, "Bear Costume Man" }, { 877, "Bear Carving" },
    { 1002, "Bear Cub Statue" }, { 1115, "Beware of Bears Sign" }, { 1242, "Cubby Bear" },
    { 486, "Calf" }, { 487, "Dairy Cow" }, { 488, "Cute Cow" }, { 489, "Ox" }, { 490, "Holy Cow" },
    { 646, "Milk Vending Machine" }, { 731, "Cow Costume Man" }, { 856, "Large Milk Carton" },
    { 882, "Cow Umbrella" }, { 958, "Cow Pylon" }, { 1358, "No Stealing Cows Sign" },
  };
}

/// <summary>
/// The game's text in the player's language, by text id.
/// </summary>
public static class GameText {
  private static readonly Dictionary<string, string> texts =
    Entity_mononame.names.ToDictionary(entry => Entity_mononame.list[entry.Key].TEXT_ID1, entry => entry.Value);

  /// <summary>
  /// A text id with no text comes back as the id itself.
  /// </summary>
  public static string Get(string id) {
    return texts.TryGetValue(id, out var text) ? text : id;
  }
}
