/*
 * Loads and saves the game's JSON data. User info, hardware info, a UUID and recorded car runs
 * live under Application.persistentDataPath and go through ReadFile and WriteFile, while bundled
 * car records and text tables are read from Resources. ReadFile turns any failure into an empty
 * string, which the readers treat as no saved data, falling back to new default objects. Car
 * records store positions and angles multiplied by ten and cut to whole numbers, and ReadRecordCar
 * divides by ten again.
 */
using System.Collections.Generic;
using System.IO;
using Consts;
using UnityEngine;

public class FileManager : MonoSingleton<FileManager> {
	/// <summary>
	/// isFirst is set true only when the file is missing, unreadable or empty, and the caller then
	/// gets a default UserInfo.
	/// </summary>
	public UserInfo ReadUserInfo(ref bool isFirst) {
		string text = Instance.ReadFile("/Json/userInfo.json");
		UserInfo result;
		if (!string.IsNullOrEmpty(text)) {
			result = JsonUtility.FromJson<UserInfo>(text);
			isFirst = false;
		} else {
			result = new UserInfo();
			isFirst = true;
		}
		return result;
	}

	public void WriteUserInfo(UserInfo userInfo) {
		// The counter is raised on the caller's object before serializing, so the saved JSON and
		// the object in memory both hold the new count.
		userInfo.saveCount += 1;
		string text = JsonUtility.ToJson(userInfo);
		Instance.WriteFile(text, "/Json/userInfo.json");
	}

	public HardWareInfo ReadHardInfo() {
		string text = Instance.ReadFile("/Json/hardwareInfo.json");
		HardWareInfo result = (!string.IsNullOrEmpty(text)) ? JsonUtility.FromJson<HardWareInfo>(text) : new HardWareInfo();
		return result;
	}

	public void WriteHardInfo(HardWareInfo hardWareInfo) {
		string text = JsonUtility.ToJson(hardWareInfo);
		Instance.WriteFile(text, "/Json/hardwareInfo.json");
	}

	public RecordCar ReadRecordCar(int index) {
		// Picks which of three bundled records to load: a fixed debug index, or else
		// Random.Range(0, 3), which yields 0, 1 or 2 because its int upper bound is exclusive.
		int randomMulti = MetaInfo.debugRecord ? MetaInfo.multiGhostIndex : Random.Range(0, 3);

		string text = Resources.Load<TextAsset>("Json/recordData/" + index + "_" + randomMulti).text;
		RecordCar recordCar = (!string.IsNullOrEmpty(text)) ? JsonUtility.FromJson<RecordCar>(text) : new RecordCar();

		// Undoes the times-ten scaling of WriteRecordCar; for example, a stored x of 12 becomes
		// 1.2.
		for (int i = 0; i < recordCar.listPosition.Count; i++) {
			recordCar.listPosition[i] = recordCar.listPosition[i] / 10f;
		}
		for (int j = 0; j < recordCar.listEulerAngles.Count; j++) {
			recordCar.listEulerAngles[j] = recordCar.listEulerAngles[j] / 10f;
		}
		return recordCar;
	}

	/// <summary>
	/// Edits the given record in place, so after this call its lists hold the scaled whole-number
	/// values instead of the originals.
	/// </summary>
	public void WriteRecordCar(RecordCar recordCar, int index) {
		recordCar.length = recordCar.listPosition.Count;
		// Each component is multiplied by ten and cast to int, which truncates toward zero: 1.234
		// becomes 12 and -1.27 becomes -12, so one decimal place is kept.
		for (int i = 0; i < recordCar.listPosition.Count; i++) {
			recordCar.listPosition[i] = new Vector3((int)(recordCar.listPosition[i].x * 10f), (int)(recordCar.listPosition[i].y * 10f), (int)(recordCar.listPosition[i].z * 10f));
		}
		for (int j = 0; j < recordCar.listEulerAngles.Count; j++) {
			recordCar.listEulerAngles[j] = new Vector3((int)(recordCar.listEulerAngles[j].x * 10f), (int)(recordCar.listEulerAngles[j].y * 10f), (int)(recordCar.listEulerAngles[j].z * 10f));
		}
		string text = JsonUtility.ToJson(recordCar);

		// 빈파일 찾기
		int i_rank = 0;
		string path;
		// Probes index_0.json, index_1.json and so on, stopping at the first path that reads back
		// empty. A missing or empty file is the one written, and earlier records are left
		// untouched.
		while (true)
		{
			path = "/Json/recordData/" + index + "_" + i_rank + ".json";

			string text_file = MonoSingleton<FileManager>.Instance.ReadFile(path);
			if (string.IsNullOrEmpty(text_file))
			{
				break;
			}
			i_rank++;
		}

		Instance.WriteFile(text, path);
	}

	public void WriteFile(string text, string path) {
		string persistentDataPath = Application.persistentDataPath;
		// StreamWriter replaces any existing content at this path. The folder must already exist,
		// which the catch in ReadFile arranges.
		StreamWriter streamWriter = new StreamWriter(persistentDataPath + path);
		streamWriter.Write(text);
		streamWriter.Flush();
		streamWriter.Close();
	}

	public string ReadFile(string path) {
		string persistentDataPath = Application.persistentDataPath;
		string result = string.Empty;
		try {
			using (StreamReader streamReader = File.OpenText(persistentDataPath + path)) {
				result = streamReader.ReadToEnd();
			}
		}
		catch (System.Exception e) {
			System.Console.WriteLine("The file could not be read:");
			System.Console.WriteLine(e.Message);
			Debug.Log(e.Message);
			// Any read failure returns an empty string. The file's folder is created so that a later
			// WriteFile to the same path can succeed.
			Directory.CreateDirectory(Path.GetDirectoryName(persistentDataPath + path));
			return result;
		}
		return result;
	}

	public string ReadUUID() {
		return Instance.ReadFile("/Json/uuid");
	}

	public void WriteUUID(string uuid) {
		Instance.WriteFile(uuid, "/Json/uuid");
	}

	public List<string> ReadText(LANGUAGE languageCode) {
		string text = Resources.Load<TextAsset>("Json/textData").text;
		TextData textData = JsonUtility.FromJson<TextData>(text);
		return textData.GetLanguage(languageCode);
	}

	public List<string> ReadText(string language) {
		string text = Resources.Load<TextAsset>("Json/textData").text;
		TextData textData = JsonUtility.FromJson<TextData>(text);
		return textData.GetLanguage(language);
	}

}
