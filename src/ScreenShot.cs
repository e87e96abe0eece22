using UnityEngine;
using System.IO;

/// <summary>
/// スクリーンショットを撮ってキャラごとのテキストと一緒にシェアする
/// </summary>
public class ScreenShot : MonoBehaviour {

	string FilePath {
		get { return Application.persistentDataPath + "/screenshot.png"; }
	}

	public void shot (UITexture texture) {
		Texture2D _tex = new Texture2D (Screen.width, Screen.height);
		Directory.CreateDirectory (Application.persistentDataPath);
		File.WriteAllBytes (FilePath, _tex.EncodeToPNG ());
		texture.mainTexture = _tex;
	}

	public void PostFaceBook (int number) {
		SocialConnector.PostMessage (SocialConnector.ServiceType.Facebook, GameManager.Instance.cTexts [number], string.Empty, FilePath);
	}

	public void PostTwitter (int number) {
		SocialConnector.PostMessage (SocialConnector.ServiceType.Twitter, GameManager.Instance.cTexts [number], string.Empty, FilePath);
	}
}
