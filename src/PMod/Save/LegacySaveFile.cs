using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace PMod.Save {
/// <summary>
/// Reads the older plain-text save, when the save folder has one, at construction: a line
/// "[NAME]" starts a section, and the lines up to the next one are handed to that section's
/// manager. Sections without a manager are skipped.
/// </summary>
public class LegacySaveFile : SingletonMonoBehaviour<LegacySaveFile> {
	public const string FILE_NAME = "PModSave.txt";

	public LegacySaveFile() {
		string path = Path.Combine(Application.persistentDataPath, FILE_NAME);
		if (!File.Exists(path)) {
			return;
		}
		var managers = new Dictionary<string, LegacySaveSectionManager> {
			{ "IL_STATS", SingletonMonoBehaviour<ILStatsSave>.Instance },
		};
		string section = null;
		var body = new List<string>();
		foreach (string line in File.ReadAllLines(path)) {
			string trimmed = line.Trim();
			if (trimmed.StartsWith("[") && trimmed.EndsWith("]")) {
				ParseSection(managers, section, body);
				section = trimmed.Substring(1, trimmed.Length - 2);
				body = new List<string>();
			} else {
				body.Add(line);
			}
		}
		ParseSection(managers, section, body);
	}

	private void ParseSection(Dictionary<string, LegacySaveSectionManager> managers, string section, List<string> body) {
		if (section != null && managers.ContainsKey(section)) {
			managers[section].LegacyParseSectionBody(body.ToArray());
		}
	}
}
}
