using System.Collections;
using System.IO;
using UnityEngine;

/// <summary>
/// Files kept under Application.persistentDataPath: the promotion list and its images.
/// </summary>
public class FileManager {
	public byte[] ReadFile(string path) {
		return File.ReadAllBytes(path);
	}

	public string PathForFile(string filename) {
		return Path.Combine(Application.persistentDataPath, filename);
	}

	/// <summary>
	/// Fetches url and writes it to path; a failed fetch is only logged.
	/// </summary>
	public IEnumerator DownloadFile(string url, string path) {
		WWW www = new WWW(url);
		yield return www;
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.Log(www.error);
			yield break;
		}
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllBytes(path, www.bytes);
	}
}
