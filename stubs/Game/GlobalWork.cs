// Stand-in for the game's global state: the fields the mod reads, written by the host.
using System.Collections.Generic;
using UnityEngine;

public class GlobalWork : SingletonMonoBehaviour<GlobalWork> {
  private const int PLAYERS = 2;
  // Room for every control index (the mod reads them as 16-bit numbers).
  private const int PROPS = 0x8000;

  public DefineEnum.GAMEINFO_MIS playMission;
  public DefineEnum.GI_GAMETYPE u8GameType;
  public int u32GameTime;
  public int s32RemainTime;
  public int u8SwMainTaskClr;
  public int u8SwMainTaskStop;
  public int u8SwFreeze;
  public float[] katamariDiameter = new float[PLAYERS];
  public int[] katamariDiameterInt = new int[PLAYERS];
  public float[] ratingDiameter = new float[PLAYERS];
  public float f32ClearDiameter;
  public Vector3 katamariPosition;
  /// <summary>
  /// Per player: prop name index → how many are attached. None before the first level.
  /// </summary>
  public Dictionary<int, int>[] dicCollectedProps;
  /// <summary>
  /// By control index.
  /// </summary>
  public Prop[] listProp = new Prop[PROPS];
  public int u16CatchCountB;
  public bool isGetClearMono;
  public int playArea;
  public float bgmVolume;
  public float seVolume;
  public Player[] player = { new Player(), new Player() };
  public GameManager manGame = new GameManager();

  public struct Prop {
    public int u16MonoNameIdx;
  }

  public class Player {
    public int[] oujiState = new int[8];
    public int u8SwChange;
    public bool paused;

    public void OnPause() {
      paused = true;
    }

    public void OnUnpause() {
      paused = false;
    }
  }

  public class GameManager {
    public MessageSystem sMsgSys = new MessageSystem();
  }

  public class MessageSystem {
    public int forceEndCount;

    public void gYm_MessageForceEnd() {
      forceEndCount++;
    }
  }
}

public class GlobalManager : SingletonMonoBehaviour<GlobalManager> {
}

public static class Define {
  public const int OFF = 0;
}
