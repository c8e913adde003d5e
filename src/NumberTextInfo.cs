/// <summary>
/// A plain settings holder for number text layout: scale, font size, word space and alignment, each
/// with a read-write property and a default (scale 1,1; size 15; space 0; centered).
/// </summary>
public class NumberTextInfo {

	//--------------------------------------
	// public enum
	//--------------------------------------
	public enum TEXT_ALIGN{
		/// <summary>
		/// ALIGN_CENTER is first, so it is also the enum's default value of 0.
		/// </summary>
		ALIGN_CENTER,
		ALIGN_LEFT,
		ALIGN_RIGHT,
	}


	//--------------------------------------
	// public function
	//--------------------------------------
	public UnityEngine.Vector2 Scale{
		get{ return _scale;} set{ _scale = value;}
	}
	
	public int FontSize { 
		get{ return _fontSize;} set{ _fontSize = value;} 
	}
	public float WordSpace { 
		get{ return _wordSpace;} set{ _wordSpace = value;} 
	}
	
	public TEXT_ALIGN TextAlign { get{ return _textAlign;} set{ _textAlign = value;} }





	//--------------------------------------
	// private instance
	//--------------------------------------
	
	private UnityEngine.Vector2 _scale = new UnityEngine.Vector2 (1.0f, 1.0f);
	private int _fontSize = 15;
	private float _wordSpace = 0;
	TEXT_ALIGN _textAlign = TEXT_ALIGN.ALIGN_CENTER;

}
