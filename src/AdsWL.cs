using System.Collections;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// The cross-promotion list: fetched from listUrl (a setting), kept as WL.wat, parsed into
/// gameWLManager; its images are downloaded and then loaded into the buttons.
/// </summary>
public class AdsWL {
	public static string listUrl = string.Empty;
	public static bool bUpdateImageToBtn = false;
	public static GameWLManager gameWLManager = new GameWLManager();

	/// <summary>
	/// Fills gameWLManager from the list, e.g.
	/// &lt;ads menuX="20" menuY="10" playX="20" playY="60" storeX="20" storeY="400"&gt;
	/// &lt;ad adtype="0" menu="1" exit="0" play="0" store="1" showinterval="30" showcount="3"
	/// package="com.example" img="file:///ad.png" filename="ad.png"/&gt;&lt;/ads&gt;
	/// </summary>
	public void ParseAdsXml(string xml) {
		XElement root = XElement.Parse(xml);
		GameWLManager manager = new GameWLManager();
		manager.menuShowPos = new Vector2(Num(root, "menuX"), Num(root, "menuY"));
		manager.playShowPos = new Vector2(Num(root, "playX"), Num(root, "playY"));
		manager.storeShowPos = new Vector2(Num(root, "storeX"), Num(root, "storeY"));
		foreach (XElement ad in root.Elements("ad")) {
			GameWL gamewl = new GameWL();
			gamewl.adtype = (int)Num(ad, "adtype");
			gamewl.bMenuShow = Num(ad, "menu") == 1;
			gamewl.bExitShow = Num(ad, "exit") == 1;
			gamewl.bPlayShow = Num(ad, "play") == 1;
			gamewl.bStoreShow = Num(ad, "store") == 1;
			gamewl.showinterval = Num(ad, "showinterval");
			gamewl.showcount = (int)Num(ad, "showcount");
			gamewl.package = (string)ad.Attribute("package") ?? string.Empty;
			// An image address may be relative to the list's own address.
			gamewl.img = string.IsNullOrEmpty(listUrl) ? (string)ad.Attribute("img") : new System.Uri(new System.Uri(listUrl), (string)ad.Attribute("img")).ToString();
			gamewl.filename = (string)ad.Attribute("filename");
			manager.gameWLS.Add(gamewl);
		}
		gameWLManager = manager;
	}

	static float Num(XElement e, string attribute) {
		return float.Parse((string)e.Attribute(attribute) ?? "0", System.Globalization.CultureInfo.InvariantCulture);
	}

	public IEnumerator getAds() {
		if (string.IsNullOrEmpty(listUrl)) {
			yield break;
		}
		WWW www = new WWW(listUrl);
		yield return www;
		if (!string.IsNullOrEmpty(www.error)) {
			Debug.Log(www.error);
			yield break;
		}
		FileManager fileManager = new FileManager();
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllBytes(fileManager.PathForFile("WL.wat"), www.bytes);
		ParseAdsXml(www.text);
		GameBtnManager.gameBtnManager.DownloadImg();
		bUpdateImageToBtn = true;
	}
}

/// <summary>
/// The parsed list: where each screen's buttons start, and the entries.
/// </summary>
public class GameWLManager {
	public Vector2 menuShowPos;
	public Vector2 playShowPos;
	public Vector2 storeShowPos;
	public ArrayList gameWLS = new ArrayList();

	/// <summary>
	/// Loads each downloaded image; buttons are scaled to 60x60 at 800 px screen width.
	/// </summary>
	public void loadTextures() {
		FileManager fileManager = new FileManager();
		foreach (GameWL gamewl in gameWLS) {
			string path = fileManager.PathForFile(gamewl.filename ?? string.Empty);
			if (!File.Exists(path)) {
				continue;
			}
			Texture2D texture = new Texture2D(2, 2);
			if (!texture.LoadImage(fileManager.ReadFile(path))) {
				continue;
			}
			if (gamewl.adtype == 0) {
				TextureScale.Bilinear(texture, (int)(60 * GameBtnManager.xScale), (int)(60 * GameBtnManager.yScale));
			}
			gamewl.texture = texture;
		}
	}
}
