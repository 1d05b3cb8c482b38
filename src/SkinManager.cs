/*
 * Builds a skin catalogue in Start from the text assets in the "Skin" resources folder. Each
 * asset's name is a skin ID, and its text is a comma-separated list of sprite names: the first is
 * used for the head and the rest for body segments. Every name gets three sprites, loaded under
 * the name plus "_s", "_m" or "_l" into one shared dictionary. Head and body lookups go from skin
 * ID to name list to that dictionary. A fixed map from team IDs 2 to 4 to skin IDs backs picking
 * another team's skin. The dictionaries are created in Start, so lookups must wait until it has
 * run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class SkinManager : UnitySingletonPersistent<SkinManager>
{
	/// <summary>
	/// Sprites keyed by name plus size tag; a name that several skins share is loaded once.
	/// </summary>
	private Dictionary<string, Sprite> skinSpriteDict;
	private Dictionary<string, int> skinIDLengthDict;
	/// <summary>
	/// Sprite names per skin ID in file order; index 0 is the head and index 1 onward are the
	/// bodies.
	/// </summary>
	private Dictionary<string, List<string>> skinIDSpriteNameListDict;
	private string[] skinIDs;

	public Dictionary<int, string> teamIDSkinID;

	private void Start()
	{
		skinSpriteDict = new Dictionary<string, Sprite> ();
		skinIDLengthDict = new Dictionary<string, int> ();
		skinIDSpriteNameListDict = new Dictionary<string, List<string>> ();

		LoadSkinSprite ();

		teamIDSkinID = new Dictionary<int, string> ();
		teamIDSkinID.Add (2, "9801");
		teamIDSkinID.Add (3, "9901");
		teamIDSkinID.Add (4, "9a01");
	}

	public Sprite GetHeadSprite(string _skinID, SKINSIZE _skinsize)
	{
		if (skinIDSpriteNameListDict.ContainsKey (_skinID)) 
		{
			List<string> _spriteNameList = skinIDSpriteNameListDict [_skinID];
			if (_spriteNameList.Count > 0) 
			{
				return GetSkinSpriteFromName (_spriteNameList [0], _skinsize);
			}
		}

		return null;
	}

	public Sprite GetBodySprite(string _skinID, int _bodyNum, SKINSIZE _skinsize)
	{
		if (skinIDSpriteNameListDict.ContainsKey (_skinID)) 
		{
			List<string> _spriteNameList = skinIDSpriteNameListDict [_skinID];
			// Needs at least one body name, which also keeps the length used below at 1 or more,
			// so the modulo never divides by zero.
			if (_spriteNameList.Count > 1) 
			{
				int _len = GetSkinLength (_skinID);
				// Index 0 holds the head, so bodies start at 1 and cycle. With three names (length
				// 2), body 0 maps to 1, body 1 to 2 and body 2 back to 1. This expects a
				// non-negative _bodyNum, since C#'s % keeps the sign of the dividend.
				int _idx = (_bodyNum % _len) + 1;
				if (_spriteNameList.Count > _idx) 
				{
					return GetSkinSpriteFromName (_spriteNameList [_idx], _skinsize);
				}
			}
		}

		return null;
	}

	public string GetRandomSkin()
	{
		// The integer Random.Range excludes its upper bound, so every index is reachable; at least
		// one skin asset must have been loaded.
		int _skinIDIdx = Random.Range (0, skinIDs.Length);
		return skinIDs [_skinIDIdx];
	}

	/// <summary>
	/// Any size other than Middle or Large uses the "_s" key; the loaders fill the "_s", "_m" and
	/// "_l" keys.
	/// </summary>
	private Sprite GetSkinSpriteFromName(string _skinSpriteName, SKINSIZE _skinsize)
	{
		string _sizeTag = "_s";
		if (_skinsize == SKINSIZE.Middle) 
		{
			_sizeTag = "_m";
		}
		else if (_skinsize == SKINSIZE.Large) 
		{
			_sizeTag = "_l";
		}

		// Resources.Load returns null for a missing sprite and the loader still stores that null,
		// so a present key can yield null without this log.
		if (!skinSpriteDict.ContainsKey (_skinSpriteName + _sizeTag)) 
		{
			Debug.LogError ("no this: " + _skinSpriteName + _sizeTag);
			return null;
		}

		return skinSpriteDict [_skinSpriteName + _sizeTag];
	}

	public int GetSkinLength(string _skinID)
	{
		if (!skinIDLengthDict.ContainsKey (_skinID)) 
		{
			Debug.LogError (_skinID + " does not exist.");
			return 1;
		}

		return skinIDLengthDict [_skinID];
	}

	private void LoadSkinSprite()
	{
		// Asset order fixes the order of skinIDs, and the asset name becomes the ID, so two assets
		// with the same name make the Add calls below throw.
		Object[] _assetFiles = Resources.LoadAll ("Skin", typeof(TextAsset));
		skinIDs = new string[_assetFiles.Length];
		int _num = -1;
		foreach (Object _obj in _assetFiles) 
		{
			_num++;
			TextAsset _ta = _obj as TextAsset;
			string _fileName = _ta.name;
			skinIDs [_num] = _fileName;
			string _content = _ta.text;
			string[] _datas = _content.Split (new char[]{ ',' });
			List<string> _spriteNameList = new List<string> ();
			foreach (string _data in _datas) 
			{
				if (_data.Trim () == string.Empty) 
				{
					continue;
				}
				_spriteNameList.Add (_data.Trim ());
				//small
				string _key1 = _data.Trim () + "_s";
				// The ContainsKey guard lets skins share sprite names without a duplicate-key
				// exception from Add.
				if (!skinSpriteDict.ContainsKey (_key1)) 
				{
					Sprite _spriteSmall = Resources.Load<Sprite> (_key1);
					skinSpriteDict.Add (_key1, _spriteSmall);
				}
				//middle
				string _key2 = _data.Trim () + "_m";
				if (!skinSpriteDict.ContainsKey (_key2)) 
				{
					Sprite _spriteMiddle = Resources.Load<Sprite> (_key2);
					skinSpriteDict.Add (_key2, _spriteMiddle);
				}
				//large
				string _key3 = _data.Trim () + "_l";
				if (!skinSpriteDict.ContainsKey (_key3)) 
				{
					skinSpriteDict.Add (_key3, Resources.Load<Sprite> (_key3));
				}
			}
			// The length is the number of body names, so empty fields such as a trailing comma's
			// do not count: "head,b1,b2," gives 2.
			skinIDLengthDict.Add (_fileName, _spriteNameList.Count - 1);
			skinIDSpriteNameListDict.Add (_fileName, _spriteNameList);
		}
	}

	//load file, but not included in the package
	private void LoadSkinSprite2()
	{
		// Parses the same way as LoadSkinSprite, but skins come from *.txt files in a Skin folder
		// under the working directory, read as UTF-16 text, while the sprites still load from
		// Resources.
		string[] _files = Directory.GetFiles ("./Skin", "*.txt");
		skinIDs = new string[_files.Length];
		int _num = -1;
		foreach (string _file in _files) 
		{
			_num++;
			string _fileName = Path.GetFileNameWithoutExtension (_file);
			skinIDs [_num] = _fileName;
			string _content = File.ReadAllText (_file, System.Text.Encoding.Unicode);
			string[] _datas = _content.Split (new char[]{ ',' });
			List<string> _spriteNameList = new List<string> ();
			foreach (string _data in _datas) 
			{
				if (_data.Trim () == string.Empty) 
				{
					continue;
				}
				_spriteNameList.Add (_data.Trim ());
				//small
				string _key1 = _data.Trim () + "_s";
				if (!skinSpriteDict.ContainsKey (_key1)) 
				{
					Sprite _spriteSmall = Resources.Load<Sprite> (_key1);
					skinSpriteDict.Add (_key1, _spriteSmall);
				}
				//middle
				string _key2 = _data.Trim () + "_m";
				if (!skinSpriteDict.ContainsKey (_key2)) 
				{
					Sprite _spriteMiddle = Resources.Load<Sprite> (_key2);
					skinSpriteDict.Add (_key2, _spriteMiddle);
				}
				//large
				string _key3 = _data.Trim () + "_l";
				if (!skinSpriteDict.ContainsKey (_key3)) 
				{
					skinSpriteDict.Add (_key3, Resources.Load<Sprite> (_key3));
				}
			}
			skinIDLengthDict.Add (_fileName, _spriteNameList.Count - 1);
			skinIDSpriteNameListDict.Add (_fileName, _spriteNameList);
		}
	}

	public string GetAnotherTeamSkinID(int _currentTeamID, ref int _newTeamID)
	{
		// Random.Range(2, 5) yields 2, 3 or 4. Redrawing until the value differs from
		// _currentTeamID leaves two choices: a current ID of 3 gives 2 or 4. A current ID outside
		// 2 to 4 accepts the first draw.
		int _newTeamSkinIDIdx = -1;
		do 
		{
			_newTeamSkinIDIdx = UnityEngine.Random.Range (2, 5);
		}
		while(_newTeamSkinIDIdx == _currentTeamID);

		_newTeamID = _newTeamSkinIDIdx;
		return teamIDSkinID [_newTeamSkinIDIdx];
	}
}
