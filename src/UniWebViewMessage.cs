/*
 * Parses a URL-like string: the text before the first "://" becomes the scheme, and the rest is
 * split at '?' into a path with trailing slashes removed and a query of '&'-separated key=value
 * pairs.
 */
using UnityEngine;
using System.Collections.Generic;

public struct UniWebViewMessage{
	public UniWebViewMessage (string rawMessage) : this()
	{
		this.rawMessage = rawMessage;

		string[] separator = new string[]{"://"};
		string[] urlComponents = rawMessage.Split(separator, 2, System.StringSplitOptions.None);
		if (urlComponents.Length >= 2) {
			scheme = urlComponents[0];

			string pathWithQueryAndFragment = string.Empty;
			for (int i=1; i<urlComponents.Length; i++) {
				pathWithQueryAndFragment += urlComponents[i];
			}

			urlComponents = pathWithQueryAndFragment.Split(new char[]{'?'});
			path = urlComponents[0].TrimEnd(new char[]{'/'});

			args = new Dictionary<string, string>();

			if(urlComponents.Length > 1) {
				var query = urlComponents[1];
				string[] pairs = query.Split(new char[]{'&'});
				foreach (var p in pairs) {
					string[] kv = p.Split(new char[]{'='});
					if (kv.Length > 1) {
						// Only values are unescaped; a later duplicate key wins, pairs without '='
						// are skipped, and only the text between the first and second '=' is kept,
						// so "a=1&b&a=2" yields a=2.
						args[kv[0]] = WWW.UnEscapeURL(kv[1]);
					}
				}
			}
		} else {
            Debug.LogError("Bad url scheme. Can not be parsed to UniWebViewMessage: " + rawMessage);
		}
	}

	public string rawMessage { get; private set; }

	public string scheme { get; private set;}

	public string path { get; private set;}

	public Dictionary<string, string> args { get; private set;}
}
