/*
 * Static text helpers: formatting a count of seconds as zero-padded hh:mm:ss, and loading a
 * Resources text asset as an array of lines.
 */
using UnityEngine;

public static class TextTool {

//--------------------------------------
// public function
//--------------------------------------
	// 時間を文字に変更する
	public static string changeTime(int time){

		// 秒を時・分・秒へ
		int hour = time / 3600;
		// E.g. 3725: hour 1, min (3725 - 3600) / 60 = 2, sec 5, giving "01:02:05". Hours above 99
		// print in full.
		int min = (time - (hour * 3600)) / 60;
		int sec = time % 60;

		// 10未満は0で埋める
		string changeTime = string.Empty;
		if (hour < 10) {
			changeTime += "0";
		}
		changeTime += hour + ":";
		if (min < 10) {
			changeTime += "0";
		}
		changeTime += min + ":";
		
		if (sec < 10) {
			changeTime += "0";
		}
		changeTime += sec;

		return changeTime;
	}

	// ファイルを読み込む
	public static string[] readTextFile(string fileName){
		Debug.Log ("ファイル名:" + fileName);
		TextAsset ta = Resources.Load (fileName) as TextAsset;
		// Splits on the newline character only, so a file with \r\n line endings keeps a trailing
		// \r on each line.
		string[] file = ta.text.Split ( "\n" [ 0 ] );
		
		return file;
	}

}
