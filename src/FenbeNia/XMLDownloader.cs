/*
 * Fetches "<fileName>.xml" from a base URL, set by Init, and copies the deserialized rows into an
 * array the caller already holds. A lazy singleton hosts the coroutine, so LoadFromWWW returns at
 * once and the table fills in later.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;

namespace  FenbeNia{

public class XMLDownloader : MonoBehaviour {

	static XMLDownloader instance;
	public static XMLDownloader Instance
	{
		get
		{
			if( instance == null )
			{
				instance = FindObjectOfType(typeof(XMLDownloader)) as XMLDownloader;
				if (instance == null)
				{
					// No XMLDownloader in the scene: a new GameObject is made to host one, so
					// coroutines can always start.
					instance = new GameObject(typeof(XMLDownloader).Name).AddComponent<XMLDownloader>();
				}
			}
			return instance;
		}
	}

	string url = "http://assets.example/app/xml/";

	/// <summary>
	/// Sets the base URL the XML files are downloaded from.
	/// </summary>
	/// <param name="url">URL.</param>
	public static void Init( string url )
	{
		Instance.url = url;
	}

	public static void LoadFromWWW<T>( T[] table, string fileName )
	{
		Instance.StartCoroutine( Instance._LoadFromWWW(table, fileName) );
	}
	
	IEnumerator _LoadFromWWW<T>( T[] table, string fileName )
	{
		WWW www = new WWW(url+fileName+".xml");
		yield return www;
		if(www.error == null && www.bytes != null)
		{
			MemoryStream ms = new MemoryStream(www.bytes);
			XmlReaderSettings settings = new XmlReaderSettings();
			// The reader rejects DTDs and resolves no external resources.
			settings.ProhibitDtd = true;
			settings.XmlResolver = null;
			XmlReader reader = XmlReader.Create( ms, settings );
			XmlSerializer serializer = new XmlSerializer(typeof(T[]));
			T[] data = serializer.Deserialize( reader ) as T[];
			// Rows overwrite table from index 0; if data is longer than table, CopyTo throws.
			data.CopyTo( table, 0 );
			print( fileName +" downloaded." );
		}
		else
		{
			print("download failed.");
		}
		www.Dispose();
	}
}
}
