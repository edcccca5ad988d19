/*
 * Keeps the game's integer save fields in one lazily created shared instance and mirrors them to
 * save.xml in the persistent data path. The constructor seeds defaults and calls WriteData(true),
 * which loads any existing file over those defaults before rewriting it. SetData changes one field
 * and rewrites the whole file. GetData reads only from memory.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;
using System.IO;

public class XMLParser : object {

	private const string xmlFilename = "/save.xml";
	private string datapath;
	private static XMLParser instance = null;

	public static XMLParser SharedInstance () {
		if (instance == null) {
			instance = new XMLParser();
		}
		return instance;
	}

	Dictionary <string, int> gameSaveFields = new Dictionary<string, int>();	// dictionary

	private XMLParser () {
		/* saved data fields */
		gameSaveFields.Add("bestScore", 0);
		gameSaveFields.Add("mostLollies", 0);
		gameSaveFields.Add("farthestDistance", 0);
		gameSaveFields.Add("totalLollies", 0);
		gameSaveFields.Add("totalDistance", 0);
		gameSaveFields.Add("totalTimeInSeconds", 0);

		gameSaveFields.Add("characterIndex", 0);
		gameSaveFields.Add("runnerLevel", 0);
		gameSaveFields.Add("shieldLevel", 0);
		gameSaveFields.Add("magnetLevel", 0);
		gameSaveFields.Add("eagleLevel", 0);
		gameSaveFields.Add("x2Level", 0);

		gameSaveFields.Add("Sfx", 1);
		gameSaveFields.Add("Music", 1);

		gameSaveFields.Add("FBLiked", 0);
		gameSaveFields.Add("TwitterFollowed", 0);
		gameSaveFields.Add("Comic", 0);

		gameSaveFields.Add("FBAuthorize", 0);
		gameSaveFields.Add("TwitterAuthorize", 0);

		gameSaveFields.Add("SarahUnlocked", 0);
		gameSaveFields.Add("SeanUnlocked", 0);
		gameSaveFields.Add("LastTapjoyPoints", 0);
		datapath = Application.persistentDataPath;


		// Passing true makes an existing file's values replace the defaults before they are
		// written back.
		WriteData(true); 
	}


	/* save data to XML */
	public void WriteData(bool shouldRead) {

		string filename = datapath + xmlFilename; 
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		
		if (File.Exists(filename)) {		// existing file 
			// read previously saved data
			if (shouldRead) {
				ReadData();
			}

			xmlDoc.Load(filename);
			
			XmlElement root = xmlDoc.DocumentElement;
			// Clears the old elements so each field is written once, in dictionary order.
			root.RemoveAll();
			
			foreach (KeyValuePair<string, int> bsfields in gameSaveFields) {
				XmlElement elem = xmlDoc.CreateElement(bsfields.Key.ToString());
				elem.InnerText = bsfields.Value.ToString();
				root.AppendChild(elem);
			}
			xmlDoc.AppendChild(root);
			xmlDoc.Save(filename);
		}
		else {	// first time 
			xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null));
			XmlElement root = xmlDoc.CreateElement("CandyWorldRun");
			foreach (KeyValuePair<string, int> bsfields in gameSaveFields) {
				XmlElement elem = xmlDoc.CreateElement(bsfields.Key.ToString());
				elem.InnerText = bsfields.Value.ToString();
				root.AppendChild(elem);
			}
			xmlDoc.AppendChild(root);
			xmlDoc.Save(filename);
		}
	}
	
	/* read scores from XML */
	public void ReadData() {

		string filename = datapath + xmlFilename; 
		XmlDocument xmlDoc = new XmlDocument();
		xmlDoc.XmlResolver = null;
		
		if (System.IO.File.Exists(filename)) {
			xmlDoc.Load(filename);
			
			XmlElement root = xmlDoc.DocumentElement;
			XmlNodeList nodeList = root.ChildNodes;
						
			foreach (XmlNode node in nodeList) {
				// The indexer adds any element name not seeded above, and Convert.ToInt32 throws
				// FormatException on non-numeric text.
				gameSaveFields[node.Name] = System.Convert.ToInt32(node.InnerText);
			}
		}
	}
	
	public int GetData (string strField) {
		// Throws KeyNotFoundException for a name that is neither seeded nor read from the file.
		return gameSaveFields[strField];
	}
	
	public void SetData (string strField, int intValue) {
		gameSaveFields[strField] = intValue;
		// Must pass false: reading first would load the file's old value over the one just set and
		// write that back.
		WriteData(false);
	}

}
