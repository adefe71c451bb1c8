/*
 * Tests that what the mod saves survives a restart and is applied to the game where it is used.
 * This covers options, volumes, presents, object counts, splits and stats. Each test drives a
 * TestGame with script commands, inspects the XML save or the screen, and calls t.Start() to
 * reload. StartWith() seeds a temporary folder with an XML save or a plain-text save, which also
 * covers importing the older save formats.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PMod.Save;
using UnityEngine;
using Xunit;

namespace PMod.Tests {
  public class SaveTests {
    // Make a Star 1 cleared at 03.70 after passing both swirl-size splits, 3 + 1 props collected.
    private static readonly string[] clearedLevel = {
      "level MAS1 CLEAR_SIZE 50 240", "hud", "play 30 size 20", "collect 5 3", "collect 7",
      "play 60 size 40", "play 30 size 55", "play 5", "exit",
    };

    /// <summary>
    /// Each call gets a fresh temporary folder, so seeded files never leak between tests.
    /// PModSave.xml and PModSave.txt are written only when their argument is given.
    /// </summary>
    private static TestGame StartWith(string xml = null, string legacy = null) {
      var folder = Directory.CreateTempSubdirectory("pmod-test-").FullName;
      if (xml != null) File.WriteAllText(Path.Combine(folder, "PModSave.xml"), xml);
      if (legacy != null) File.WriteAllText(Path.Combine(folder, "PModSave.txt"), legacy);
      return new TestGame(folder);
    }

    // The stats panel's row of a mission: best, playtime, clears, attempts.
    private static List<string> StatsRow(TestGame t, string mission) {
      var screen = t.Screen();
      // LastIndexOf picks the mission name's last occurrence on screen. The four cells after it
      // are returned, in the panel's order: best, playtime, clears, attempts.
      return screen.GetRange(screen.LastIndexOf(mission) + 1, 4);
    }

    private static ObjectCountsSave ObjectCounts() {
      return SingletonMonoBehaviour<ObjectCountsSave>.Instance;
    }

    [Fact]
    public void WhatOneRunOfTheProgramRecordsIsThereInTheNext() {
      using (var t = new TestGame()) {
        Assert.Contains("<SaveData", t.SaveFile());
        // One cleared level is played, then an option is changed so that both stats and options
        // have to survive the restart.
        t.Run(clearedLevel);
        t.Run("option TIMER_FORMAT 1");
        t.Start();
        t.Run("overworld", "hover MAS1");
        var screen = t.Screen();
        Assert.Contains("#1.  <color=#00000000>0</color>03.70", screen);
        var best = screen.IndexOf("Best");
        Assert.Equal(new[] { "Best", "03.70", "Attempts", "1", "Clears", "1" }, screen.GetRange(best, 6));
        var splits = screen.IndexOf("Splits");
        Assert.Equal(new[] { "8cm", "<color=grey>00.03</color>", "<color=grey>--</color>", "15cm", "<color=grey>00.50</color>" },
          screen.GetRange(splits + 1, 5));
        // Object counts come back as collected: 3 of type 5 and 1 of type 7.
        Assert.Equal(3, ObjectCounts().GetCount(5));
        Assert.Equal(1, ObjectCounts().GetCount(7));
        // The timer format set before the restart is applied in the next level.
        Assert.Contains("timer: 01", t.Run("confirm", "level MAS1", "play 45"));
      }
    }

    [Fact]
    public void AnOptionIsAnnouncedSavedAndReadWhereItIsUsed() {
      using (var t = new TestGame()) {
        ModOptionsSaveData announced = null;
        // The handler records the options sent with the change event, so the test can check what
        // was announced.
        SingletonMonoBehaviour<EventBus>.Instance.On(MOD_OPTIONS_EVENT.MOD_OPTIONS_CHANGED, "SaveTests", 0, o => announced = o);
        Assert.False(Application.runInBackground);
        t.Run("option RUN_IN_BG 1");
        Assert.True(announced.runInBackground);
        Assert.True(Application.runInBackground);
        // The option reaches the event, the Unity application setting and the XML file.
        Assert.Contains("<runInBackground>true</runInBackground>", t.SaveFile());

        // Level start prints the default cousin, present, music and ball-model settings before any
        // option is set.
        Assert.Contains("cousins: False, presents: False , bgm: default, ball model: default", t.Run("level MAS1"));
        t.Run("option SPAWN_COUSINS 1", "option SPAWN_PRESENTS 1", "option BGM 3", "option KATAMARI_MODEL 5", "option TIMER_FORMAT 2");
        var printed = t.Run("level MAS1", "play 47");
        Assert.Contains("cousins: True, presents: True , bgm: STAGE_2, ball model: 5", printed);
        Assert.Contains("timer: 01.5", printed);
        // After a restart the saved setting is applied again, and turning it off takes effect at
        // once.
        t.Start();
        Assert.True(Application.runInBackground);
        t.Run("option RUN_IN_BG 0");
        Assert.False(Application.runInBackground);
      }
    }

    [Fact]
    public void ACategorysCousinSettingWinsOverTheOption() {
      using (var t = new TestGame()) {
        // Category group 2 lists the mission's category, whose own cousin setting turns cousins
        // off even though the option turns them on.
        t.Run("option SPAWN_COUSINS 1", "option CATEGORY_GROUP 2", "overworld", "hover MAS1");
        Assert.Contains("Make a Star 1 - First Run (1438)", t.Screen());
        Assert.Contains("cousins: False", t.Run("confirm", "level MAS1"));
      }
    }

    [Fact]
    public void VolumesAreKeptAndClampedIntoTheGameAtStartUp() {
      using (var t = new TestGame()) {
        t.Run("volume 0.3 0.8");
        Assert.Contains("<bgmVolume>0.3</bgmVolume>", t.SaveFile());
        Assert.Contains("<soundEffectVolume>0.8</soundEffectVolume>", t.SaveFile());
        t.Start();
        var gWork = SingletonMonoBehaviour<GlobalWork>.Instance;
        var sound = SingletonMonoBehaviour<SoundController>.Instance;
        Assert.Equal(0.3f, gWork.bgmVolume);
        // Volumes saved as 0.3 and 0.8 are read back into GlobalWork and the sound controller's
        // mixer groups.
        Assert.Equal(0.8f, sound.volumes[SoundController.eAudioMixerGroup.SE]);

        // Out-of-range volumes are clamped at start-up: 1.5 becomes 1 and -0.25 becomes 0.
        t.Run("volume 1.5 -0.25");
        t.Start();
        gWork = SingletonMonoBehaviour<GlobalWork>.Instance;
        sound = SingletonMonoBehaviour<SoundController>.Instance;
        Assert.Equal(new[] { 1f, 0f }, new[] { gWork.bgmVolume, gWork.seVolume });
        Assert.Equal(1f, sound.volumes[SoundController.eAudioMixerGroup.BGM]);
        Assert.Equal(0f, sound.volumes[SoundController.eAudioMixerGroup.SE]);
      }
    }

    [Fact]
    public void AtMostTwoPresentsAreEquippedKeptAndStartedWith() {
      using (var t = new TestGame()) {
        Assert.Contains("present toggled: True", t.Run("present 3"));
        Assert.Contains("present toggled: True", t.Run("present 5"));
        // A third present can't be equipped while two are.
        Assert.Contains("present toggled: False", t.Run("present 7"));
        t.Start();
        Assert.Contains("presents: False 3,5", t.Run("level MAS1"));
        var presents = SingletonMonoBehaviour<PresentsSave>.Instance;
        // The starting present is picked from the equipped ones. It is sampled 20 times to check
        // that it never falls outside them.
        Assert.All(Enumerable.Range(0, 20), i => Assert.Contains(presents.StartingPresentIndex(), new[] { 3, 5 }));

        // Unequipping 3 frees a slot, so 7 can be equipped.
        t.Run("present 3", "present 7");
        Assert.False(presents.IsPresentEquipped(3));
        Assert.All(Enumerable.Range(0, 20), i => Assert.Contains(presents.StartingPresentIndex(), new[] { 5, 7 }));
        t.Start();
        Assert.Equal(new[] { 5, 7 }, SingletonMonoBehaviour<PresentsSave>.Instance.equippedPresents().OrderBy(i => i));
      }
    }

    [Fact]
    public void EachLevelsPropsAreAddedToTheSavedCountsAtPhysicsStop() {
      using (var t = new TestGame()) {
        t.Run("level MAS2", "collect 5 3", "collect 7", "play 2");
        // Counts are not added while the level is still running.
        Assert.Equal(0, ObjectCounts().GetCount(5));
        t.Run("exit");
        Assert.Equal(3, ObjectCounts().GetCount(5));
        t.Run("level MAS2", "collect 5 2", "collect 9", "play 2", "exit");
        // The second run adds 2 to type 5 (3 + 2) and adds type 9, and leaves type 7 at 1.
        Assert.Equal(new[] { 5, 1, 1 }, new[] { 5, 7, 9 }.Select(ObjectCounts().GetCount));
        t.Start();
        Assert.Equal(5, ObjectCounts().GetCount(5));
      }
    }

    [Fact]
    public void TheOlderPlainTextSavesStatsStartInTheNewSave() {
      // This plain-text save has an [OTHER] section, a header row and rows of differing lengths:
      // without a PB, with a blank line, with zero values and with a size PB.
      var legacy = "[OTHER]\nGAMEINFO_MIS_09\tjunk\n[IL_STATS]\n\n"
        + "v0_4_0\tcategory\tattempts\tclears\tplaytime\tscore_tag\tpb\n"
        + "GAMEINFO_MIS_01\tANY\t5\t3\t9000\tTIME\t1234\n"
        + "GAMEINFO_MIS_02\tANY\t2\t0\t600\n\n"
        + "GAMEINFO_MIS_03\tANY\t0\t0\t0\n"
        + "GAMEINFO_MIS_04\tMIN_OBJECT_TYPES\t3\t1\t100\n"
        + "GAMEINFO_MIS_05\tNO_BOOST\t1\t1\t300\tTIME\t300\n"
        + "GAMEINFO_MIS_06\tMAX_SIZE\t1\t1\t0\tSIZE\t12.3,,\n"; // an imported size PB
      using (var t = StartWith(legacy: legacy)) {
        t.Run("overworld", "stats");
        // The pb of 1234 frames is shown as 0:41 and the 9000 frames of playtime as 0:05:00, at 30
        // frames per second.
        Assert.Equal(new[] { "0:41", "0:05:00", "3", "5" }, StatsRow(t, "Make a Star 1"));
        Assert.Equal(new[] { "--", "0:00:20", "0", "2" }, StatsRow(t, "Make a Star 2"));
        Assert.Equal(new[] { "--", "--", "0", "0" }, StatsRow(t, "Make a Star 4"));
        // The stats y command switches the panel to another category, where the NO_BOOST row
        // appears.
        t.Run("stats y");
        Assert.Equal(new[] { "0:10", "0:00:10", "1", "1" }, StatsRow(t, "Make a Star 5"));
        Assert.Contains("<playtimeFrames>9000</playtimeFrames>", t.SaveFile());
        Assert.Contains("<cm>12.3</cm>", t.SaveFile());
        // The MIN_OBJECT_TYPES row, which has no score tag, is not carried into the XML save.
        Assert.DoesNotContain("MIN_OBJECT_TYPES", t.SaveFile());
      }
    }

    [Fact]
    public void RowsOfAnOlderVersionAreReadAndAnExistingXmlSaveWins() {
      // The older header has no category or score-tag columns, so the PB is in the fifth column.
      var legacy = "[IL_STATS]\nv0_3_0\tattempts\tclears\tplaytime\tpb\nGAMEINFO_MIS_01\t4\t2\t1800\t1500\nGAMEINFO_MIS_02\t1\t0\t60\n";
      using (var t = StartWith(legacy: legacy)) {
        t.Run("overworld", "stats");
        // Here 1500 frames are shown as 0:50 and 1800 frames as 0:01:00.
        Assert.Equal(new[] { "0:50", "0:01:00", "2", "4" }, StatsRow(t, "Make a Star 1"));
        Assert.Equal(new[] { "--", "0:00:02", "0", "1" }, StatsRow(t, "Make a Star 2"));
        // Playing MAS3 writes the XML save. The reload that follows must read that save instead of
        // importing the plain-text stats again.
        t.Run("level MAS3 CLEAR_SIZE 50", "play 30", "exit");
        t.Start();
        t.Run("overworld", "stats");
        Assert.Equal(new[] { "0:50", "0:01:00", "2", "4" }, StatsRow(t, "Make a Star 1"));
        // 30 frames round up to 0:00:01 of playtime.
        Assert.Equal(new[] { "--", "0:00:01", "0", "1" }, StatsRow(t, "Make a Star 3"));
      }
    }

    [Fact]
    public void TheOlderPbHistoryMovesIntoTheScoreHistoryOnce() {
      var entry = "<PBHistoryEntry><id><mission>MAS1</mission><category>ANY</category></id>"
        + "<score xsi:type=\"TimeScore\"><tag>TIME</tag><igtFrames>{0}</igtFrames></score><attemptCount>{1}</attemptCount></PBHistoryEntry>";
      // The seeded XML save holds two old PB history entries, at 900 and 600 frames.
      var xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<SaveData xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">"
        + "<pbHistory><entries>" + string.Format(entry, 900, 2) + string.Format(entry, 600, 5) + "</entries></pbHistory></SaveData>";
      using (var t = StartWith(xml: xml)) {
        t.Run("overworld", "hover MAS1", "list");
        var screen = t.Screen();
        var recent = screen.IndexOf("Recent Scores");
        // The moved entries are listed under Recent Scores as 30.00 and 20.00, which are 900 and
        // 600 frames.
        Assert.Equal(new[] { "30.00", "20.00" }, screen.GetRange(recent + 1, 2));
        Assert.Contains("Attempts: 4", screen);
        t.Start();
        t.Run("overworld", "hover MAS1", "list");
        // After a restart there are still two clears, so the old history is not moved a second
        // time.
        Assert.Contains("Clears: 2", t.Screen());
      }
    }
  }
}
