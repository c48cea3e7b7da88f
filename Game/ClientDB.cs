/*
 * Loads the game's XML data tables and builds two lookups derived from them. In Awake, each table
 * is read by name from the directory returned by Client.GetDBPath() into its own UnityXml field.
 * In Start, which Unity runs after Awake, the building-quantity table is turned into per-column
 * lists, and character IDs are grouped by BarrackLevel. Any code that reads the derived
 * dictionaries before this component's Start has run will find them null.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// DBÎÄ¼þ¼ÓÔØ
/// </summary>
public class ClientDB : MonoBehaviour {
	public UnityXml			BUILDQUANTITY;									//½¨ÖþÊýÁ¿ÃèÊöÎÄ¼þ
	
	public UnityXml			BUILDDATADB;									//½¨Öþ½¨ÔìÊ±¼äÎÄ¼þ
	
	public UnityXml 			CHARACTERSR;									//±øÁ¦ÐÅÏ¢±í
	public UnityXml			CHARTID;										//ÓÎÏ·³£ÓÃID±í
	
	public UnityXml				MSSAGETIPDEF;									//ÐÅÏ¢Ìá¾¯IDÃèÊö±í
	
	public UnityXml				TASK;											//ÈÎÎñ±í
	public UnityXml				PVEMAP;											//PVE¹Ø¿¨
	public UnityXml				PVEECTIVITYMAP;									//PVE»î¶¯¹Ø¿¨±í
	public UnityXml				USERLV;											//Íæ¼ÒµÈ¼¶
	public UnityXml 			HERORANK;										//Ó¢ÐÛ¼¼ÄÜ
	public UnityXml				HEROSKILL;										

	public UnityXml				HERO;
	public UnityXml				HERODRILL;										// Ó¢ÐÛÑµÁ·Æ÷
	public UnityXml				HERODRUG;										// Ó¢ÐÛÒ©Çó
	public UnityXml				HEROEQUIP;										// Ó¢ÐÛ×°±¸
	public UnityXml				HEROEXP;										// Ó¢ÐÛ¾­ÑéÊé
	public UnityXml				MUSIC;
	public UnityXml				RMB;

	public UnityXml				Award;											//½±Æ·
	public UnityXml				GUIDE;											//ÐÂÊÖ
	public UnityXml 			COUNTAWARD;
	public UnityXml 			DAYAWARD;
	
	// 1Ë®Æ½ºÍ10Ë®Æ½ºÍ20Ë®Æ½ ÒÔ10ÎªÆµÂÊ¶Á×ÊÁÏ
	public Dictionary<int,ArrayList> BUILDQUANTITY_VERTICAL;
	
	/// <summary>
	/// Filled by InitSoliderQuantity: the key is the row's BarrackLevel and the list holds the int
	/// IDs of rows whose ID ends in 01.
	/// </summary>
	public Dictionary<int,ArrayList> SOLIDERQUANTITY;						//ÒÔ±øÓªµÈ¼¶Îªkey, listÀïÃæÊÇ¸Ãµî¼¶ËùÓÐ±øµÄIDÍÆ³öÀ´µÄ£¨²»°üº¬1£©
	
	/// <summary>
	/// Every call creates a new UnityXml, so no two tables share an instance, and returns whatever
	/// that instance's Load returns.
	/// </summary>
	public UnityXml Load(string path, string dbName)
	{
		return (new UnityXml()).Load(path, dbName);
	}

	void Awake(){
		BUILDQUANTITY = Load(Client.GetDBPath(), "BuildQuantity");
		BUILDDATADB = Load(Client.GetDBPath(), "BuildData");
	
		CHARACTERSR = Load(Client.GetDBPath(), "Charactersr");
		CHARTID = Load(Client.GetDBPath(), "Tid");	
		MSSAGETIPDEF = Load(Client.GetDBPath(), "MssageTipDef");
		
		TASK = Load(Client.GetDBPath(), "Task");
	
		PVEMAP = Load(Client.GetDBPath(), "PveMap");
		PVEECTIVITYMAP = Load(Client.GetDBPath(), "PveEctivityMap");
		USERLV = Load(Client.GetDBPath(), "UserLv");
		
		HERORANK = Load(Client.GetDBPath(), "HeroRank");
		HEROSKILL = Load(Client.GetDBPath(), "HeroSkill");

		HERO = Load(Client.GetDBPath(), "Hero");
		HERODRILL = Load(Client.GetDBPath(), "HeroDrill");
		HERODRUG = Load(Client.GetDBPath(), "HeroDrug");
		HEROEQUIP = Load(Client.GetDBPath(), "HeroEquip");
		HEROEXP = Load(Client.GetDBPath(), "HeroExp");

		MUSIC = Load(Client.GetDBPath(), "music");
		
		RMB = Load(Client.GetDBPath(), "rmb");
		
		Award = Load(Client.GetDBPath(), "award");
		GUIDE = Load(Client.GetDBPath(), "Guide");
		COUNTAWARD = Load(Client.GetDBPath(), "countaward");
		DAYAWARD = Load(Client.GetDBPath(), "dayawad");
	}
	
	void Start () {
		// The 19 is the number of columns read from each row, index 0 through 18.
		BUILDQUANTITY_VERTICAL = GetVerticalDB(BUILDQUANTITY, 19);
					
		InitSoliderQuantity();
	}
		
	/// <summary>
	/// Turns rows into columns: for each row, the value at index i is appended to the list for key
	/// i. Three rows with a width of 19 give 19 lists of three entries each. An empty map gives an
	/// empty dictionary with no column keys. Entries follow the enumeration order of the XML map.
	/// </summary>
	Dictionary<int,ArrayList> GetVerticalDB(UnityXml pUnityXml,int iWidth)
	{
		Dictionary<int,ArrayList> pDictionary = new Dictionary<int,ArrayList>();
		
		Dictionary<long,UnityXmlNote> pXmlMap = pUnityXml.GetXmlMap();
		foreach(KeyValuePair<long,UnityXmlNote> pKeyValue in pXmlMap)
		{
			for(int i = 0;i< iWidth;i++)
			{
				if(!pDictionary.ContainsKey(i))
				{
					pDictionary[i] = new ArrayList();
				}
				pDictionary[i].Add(pKeyValue.Value.GetValueByIndex(i));
			}
		}
		
		return pDictionary;
	}
	private void  InitSoliderQuantity()
	{
		//±øÓªµî¼¶
		SOLIDERQUANTITY = new Dictionary<int,ArrayList>();
		
		Dictionary<long,UnityXmlNote> charMap = CHARACTERSR.GetXmlMap();
		foreach(UnityXmlNote charNote in charMap.Values)
		{
			int id = charNote.GetInt("ID");
			// Keeps only IDs whose last two digits are 01, so 1201 is kept and 1202 is skipped.
			if(id % 100 == 1)
			{
				int lv = charNote.GetInt("BarrackLevel");
				if(!SOLIDERQUANTITY.ContainsKey(lv))
				{
					SOLIDERQUANTITY.Add(lv,new ArrayList());
				}
				
				SOLIDERQUANTITY[lv].Add(id);
			}	
		}
	}
}
