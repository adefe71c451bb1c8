using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;
using PMod.Score;

namespace PMod.Save {
/// <summary>
/// The mod's save, an XML file in the save folder, loaded once at construction.
/// </summary>
public class XmlSaveFile : SingletonMonoBehaviour<XmlSaveFile> {
	public const string FILE_NAME = "PModSave.xml";

	// Scores are stored through their abstract base, and the min-types metadata as an object.
	private static readonly XmlSerializer serializer = new XmlSerializer(typeof(SaveData),
		new Type[] { typeof(TimeScore), typeof(SizeScore), typeof(CountScore), typeof(List<int>) });

	public SaveData saveData;

	/// <summary>
	/// With no file a new save is made and written at once, taking the stats of the older save
	/// when there is one. LegacySaveFile is created before ILStatsSave's data is read, so that the
	/// older save has been parsed by then whichever of the two was created first.
	/// </summary>
	public XmlSaveFile() {
		if (File.Exists(SavePath())) {
			using (FileStream stream = File.OpenRead(SavePath())) {
				saveData = (SaveData)serializer.Deserialize(stream);
			}
			return;
		}
		saveData = new SaveData();
		var legacySaveFile = SingletonMonoBehaviour<LegacySaveFile>.Instance;
		ILStatsSaveData legacyStats = SingletonMonoBehaviour<ILStatsSave>.Instance.legacySaveData;
		if (legacyStats != null) {
			saveData.pbs = legacyStats;
		}
		WriteSaveFile();
	}

	private static string SavePath() {
		return Path.Combine(Application.persistentDataPath, FILE_NAME);
	}

	public void WriteSaveFile() {
		using (FileStream stream = File.Create(SavePath())) {
			serializer.Serialize(stream, saveData);
		}
	}

	public void UpdateModOptions() {
		SingletonMonoBehaviour<EventBus>.Instance.Emit(MOD_OPTIONS_EVENT.MOD_OPTIONS_CHANGED, saveData.modOptions);
		WriteSaveFile();
	}
}
}
