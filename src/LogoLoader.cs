using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class LogoLoader : MonoBehaviour {
	public MeshRenderer logoRender;
	public SpriteRenderer logo2Render;
	
	IEnumerator Start () {
		string filename = Path.Combine(Application.streamingAssetsPath, "Localization/game_logo.png");

		if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer){
			if(!filename.Contains("://")){
				filename = "file://" + filename;
			}
			WWW www = new WWW(filename);

		    yield return www;
			logoRender.material.mainTexture = www.texture;
			logo2Render.sprite = Sprite.Create(www.texture, new Rect(0,0,www.texture.width,www.texture.height), new Vector2(0.5f,0.5f));
		}else{
			
			// The 4x4 size is only a starting size: LoadImage resizes the texture to the decoded
			// image, and the sprite rect then uses those dimensions.
			Texture2D texture = new Texture2D(4,4, TextureFormat.RGBA32, false);
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            byte[] imageData = new byte[fs.Length];
            fs.Read(imageData,0,(int)fs.Length);
            fs.Close();
            texture.LoadImage(imageData);
            logoRender.material.mainTexture = texture;
			logo2Render.sprite = Sprite.Create(texture, new Rect(0,0,texture.width,texture.height), new Vector2(0.5f,0.5f));
		    


		}
		

		
	}

	
}
