using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/*
 * 数字の画像を並べて文字列を表示する
 */
public class NumberTextCreator : MonoBehaviour {

//--------------------------------------
// public function
//--------------------------------------
	public static NumberTextCreator Instance {
		get {
			if( _instance == null ) { // 未登録の場合
				_instance = (NumberTextCreator)FindObjectOfType( typeof( NumberTextCreator ) );
				if( _instance == null ) { // シーン中に無かった場合
					Debug.LogError( typeof( NumberTextCreator ) + "is nothing" );
				}
			}
			return _instance;
		}
	}

	// 1文字ずつ imageName_文字 の画像を左から並べたオブジェクトを返す
	public GameObject createNumberImageObjectList( string imageName, string numData, NumberTextInfo info ){
		if (info == null) {
			info = new NumberTextInfo();
		}
		GameObject textObj = new GameObject( imageName );

		// 1文字の幅はFontSize、文字の間はWordSpace
		float width = info.FontSize * info.Scale.x;
		float step = width + info.WordSpace;
		float total = step * numData.Length - info.WordSpace;
		float startX = width / 2f;
		if (info.TextAlign == NumberTextInfo.TEXT_ALIGN.ALIGN_CENTER) {
			startX -= total / 2f;
		} else if (info.TextAlign == NumberTextInfo.TEXT_ALIGN.ALIGN_RIGHT) {
			startX -= total;
		}

		for (int i = 0; i < numData.Length; i++) {
			string spriteName = imageName + "_" + numData[i];
			GameObject charObj = new GameObject( spriteName );
			charObj.transform.SetParent( textObj.transform, false );
			charObj.transform.localPosition = new Vector3( startX + step * i, 0f, 0f );
			charObj.transform.localScale = new Vector3( info.Scale.x, info.Scale.y, 1f );
			Image image = charObj.AddComponent<Image>();
			image.sprite = _spriteList.Find( sprite => sprite.name == spriteName );
		}
		return textObj;
	}

//--------------------------------------
// private instance
//--------------------------------------
	[SerializeField] List<Sprite> _spriteList = new List<Sprite>();
	private static NumberTextCreator _instance = null;
}
