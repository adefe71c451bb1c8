// Stand-in for the game's sound player: it plays nothing, it remembers what it was asked to do.
using System.Collections.Generic;

public class SoundController : SingletonMonoBehaviour<SoundController> {
  public enum eAudioMixerGroup {
    BGM,
    SE,
  }

  /// <summary>
  /// The last volume set for each mixer group.
  /// </summary>
  public Dictionary<eAudioMixerGroup, float> volumes = new Dictionary<eAudioMixerGroup, float>();
  /// <summary>
  /// The cue of every sound effect played, oldest first.
  /// </summary>
  public List<string> playedSE = new List<string>();

  public void SetVolume(eAudioMixerGroup group, float volume) {
    volumes[group] = volume;
  }

  public void PlaySE(string cue, float volume, float pitch) {
    playedSE.Add(cue);
  }
}
