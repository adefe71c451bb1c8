namespace PMod {
  /// <summary>
  /// Sounds through the game's SoundController. A SOUND's cue is its name in lower case, e.g.
  /// GAME_BRAKE plays "game_brake".
  /// </summary>
  public static class PModAudio {
    private static readonly DefineEnum.BGM_M[] gameplayBgms = {
      DefineEnum.BGM_M.STAGE_1, DefineEnum.BGM_M.STAGE_2, DefineEnum.BGM_M.STAGE_3, DefineEnum.BGM_M.STAGE_4,
    };

    /// <summary>
    /// GAME_BONK_RANDOM plays one of the five bonks, GAME_BONK_A to GAME_BONK_E.
    /// </summary>
    public static void PlaySFX(SOUND sound, float volume = 1f, float pitch = 1f) {
      if (sound == SOUND.GAME_BONK_RANDOM) {
        sound = (SOUND)UnityEngine.Random.Range((int)SOUND.GAME_BONK_A, (int)SOUND.GAME_BONK_E + 1);
      }
      SingletonMonoBehaviour<SoundController>.Instance.PlaySE(sound.ToString().ToLower(), volume, pitch);
    }

    /// <summary>
    /// One of the tracks played in levels, picked at random.
    /// </summary>
    public static DefineEnum.BGM_M RandomGameplayBgm() {
      return PModUtil.Sample(gameplayBgms);
    }
  }
}
