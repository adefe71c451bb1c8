/*
 * Keeps the BGM and sound-effect volumes in the save file's gameOptions section in step with the
 * game. Construction clamps both to 0..1 and pushes them into GlobalWork and the sound
 * controller's mixer groups. SaveVolume only stores new values and writes the file, applying and
 * clamping nothing.
 */
using UnityEngine;

namespace PMod.Save {
public class GameOptionsSaveData {
	public float bgmVolume = 0.5f;
	public float soundEffectVolume = 0.5f;
}

class GameOptionsSave : SingletonMonoBehaviour<GameOptionsSave>
{
    private XmlSaveFile saveFile = XmlSaveFile.Instance;
    private GlobalWork gWork = GlobalWork.Instance;
    private SoundController soundController = SoundController.Instance;

    public GameOptionsSave()
    {
    	InitVolume();
   	}

    public void SaveVolume(float bgmVolume, float soundEffectVolume) {
		GameOptionsSaveData gameOptions = GetGameOptions();

    	gameOptions.bgmVolume = bgmVolume;
    	gameOptions.soundEffectVolume = soundEffectVolume;

		saveFile.WriteSaveFile();
    }

 	private GameOptionsSaveData GetGameOptions() {
		return saveFile.saveData.gameOptions;
 	}

    private void InitVolume() {
		GameOptionsSaveData gameOptions = GetGameOptions();
		// bgm
		gameOptions.bgmVolume = Mathf.Clamp(gameOptions.bgmVolume, 0f, 1f);
		gWork.bgmVolume = gameOptions.bgmVolume;
		soundController.SetVolume(SoundController.eAudioMixerGroup.BGM, gameOptions.bgmVolume);
		// se
		gameOptions.soundEffectVolume = Mathf.Clamp(gameOptions.soundEffectVolume, 0f, 1f);
		gWork.seVolume = gameOptions.soundEffectVolume;
		soundController.SetVolume(SoundController.eAudioMixerGroup.SE, gameOptions.soundEffectVolume);
    }
}
}
