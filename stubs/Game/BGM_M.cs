// Stand-in for the game's list of music tracks (a few of them).
namespace DefineEnum {
  public enum BGM_M {
    TITLE = 0,
    EARTH = 1,
    STAGE_1 = 2,
    STAGE_2 = 3,
    STAGE_3 = 4,
    STAGE_4 = 5,
    RESULTS = 6,
  }
}
