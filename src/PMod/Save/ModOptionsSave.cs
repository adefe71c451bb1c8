/*
 * Holds the mod's option values as they are stored in the save file, with an integer get and set
 * keyed by OPTION_TAG so every option can be handled alike. ModOptionsSave applies the
 * run-in-background option to Unity. It subscribes to the options-changed event on construction
 * and also calls its handler once right away, so the saved setting takes effect at startup before
 * any change event.
 */
using System;
using UnityEngine;

namespace PMod.Save {
public class ModOptionsSaveData 
{
	public bool runInBackground = false;
	public bool spawnCousins = false;
	public bool spawnPresents = false;
	public bool showKing1stMessages = false;
	public bool showInGameSplits = true;
	public int bgm = (int)BGM_TAG.DEFAULT;

	public TIMER_FORMAT_TAG timerFormat = TIMER_FORMAT_TAG.HUNDREDTHS;
	public PMod.Category.CATEGORY_GROUP_TAG categoryGroup = PMod.Category.CATEGORY_GROUP_TAG.SPEED_ANYPCT;
	public COUSIN_TAG cousin = COUSIN_TAG.PRINCE;
	public KATAMARI_MODEL_TAG katamariModel = KATAMARI_MODEL_TAG.DEFAULT;
	public PRESENT_TAG presentA = PRESENT_TAG.NONE;
	public PRESENT_TAG presentB = PRESENT_TAG.NONE;
	public int recentScoresShown = 5;
	public PMod.Splits.SPLITS_COLL_TAG splitsCollection = PMod.Splits.SPLITS_COLL_TAG.SWIRL_SIZES;

	/// <summary>
	/// Booleans map to 0 or 1 and enums to their underlying integers. recentScoresShown and
	/// splitsCollection are not reachable through this method or SetField, and a tag with no case
	/// returns 0.
	/// </summary>
	public int GetField(OPTION_TAG tag) {
		switch(tag) {
			case OPTION_TAG.RUN_IN_BG:
				return Convert.ToInt32(runInBackground);
			case OPTION_TAG.SPAWN_COUSINS:
				return Convert.ToInt32(spawnCousins);
			case OPTION_TAG.SPAWN_PRESENTS:
				return Convert.ToInt32(spawnPresents);
			case OPTION_TAG.KING_1ST_MSG:
				return Convert.ToInt32(showKing1stMessages);
			case OPTION_TAG.INGAME_SPLITS:
				return Convert.ToInt32(showInGameSplits);
			case OPTION_TAG.TIMER_FORMAT:
				return (int)timerFormat;
			case OPTION_TAG.CATEGORY_GROUP:
				return (int)categoryGroup;
			case OPTION_TAG.COUSIN:
				return (int)cousin;
			case OPTION_TAG.KATAMARI_MODEL:
				return (int)katamariModel;
			case OPTION_TAG.PRESENT_A:
				return (int)presentA;
			case OPTION_TAG.PRESENT_B:
				return (int)presentB;
			case OPTION_TAG.BGM:
				return bgm;
			default:
				return 0;
		}
	}

	/// <summary>
	/// Any nonzero value sets a boolean to true, so 2 reads back as 1. Enum casts are not
	/// range-checked, and a tag with no case is ignored.
	/// </summary>
	public void SetField(OPTION_TAG tag, int value) {
		switch(tag) {
			case OPTION_TAG.RUN_IN_BG:
				runInBackground = Convert.ToBoolean(value);
				break;
			case OPTION_TAG.SPAWN_COUSINS:
				spawnCousins = Convert.ToBoolean(value);
				break;
			case OPTION_TAG.SPAWN_PRESENTS:
				spawnPresents = Convert.ToBoolean(value);
				break;
			case OPTION_TAG.KING_1ST_MSG:
				showKing1stMessages = Convert.ToBoolean(value);
				break;
			case OPTION_TAG.INGAME_SPLITS:
				showInGameSplits = Convert.ToBoolean(value);
				break;
			case OPTION_TAG.TIMER_FORMAT:
				timerFormat = (TIMER_FORMAT_TAG)value;
				break;
			case OPTION_TAG.CATEGORY_GROUP:
				categoryGroup = (PMod.Category.CATEGORY_GROUP_TAG)value;
				break;
			case OPTION_TAG.COUSIN:
				cousin = (COUSIN_TAG)value;
				break;
			case OPTION_TAG.KATAMARI_MODEL:
				katamariModel = (KATAMARI_MODEL_TAG)value;
				break;
			case OPTION_TAG.PRESENT_A:
				presentA = (PRESENT_TAG)value;
				break;
			case OPTION_TAG.PRESENT_B:
				presentB = (PRESENT_TAG)value;
				break;
			case OPTION_TAG.BGM:
				bgm = value;
				break;
		}
	}
}

class ModOptionsSave : SingletonMonoBehaviour<ModOptionsSave>
{
    private XmlSaveFile saveFile = XmlSaveFile.Instance;
    private EventBus eventBus = EventBus.Instance;
    public ModOptionsSave()
    {
    	ModOptionsSaveData modOptions = saveFile.saveData.modOptions;

    	// The handler is registered under this class's full type name as its key.
    	var handlerKey = GetType().ToString();
  		eventBus.On(MOD_OPTIONS_EVENT.MOD_OPTIONS_CHANGED, handlerKey, 0, OnModOptionsChanged);
  		OnModOptionsChanged(modOptions);
   	}

    /// <summary>
    /// Only runInBackground is acted on here; the other fields are only stored.
    /// </summary>
    private void OnModOptionsChanged(ModOptionsSaveData modOptions) {
    	Application.runInBackground = modOptions.runInBackground;
    }
}
}
