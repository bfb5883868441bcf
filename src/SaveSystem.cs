/*
 * Saves and loads game state as one binary file under Application.persistentDataPath. SaveGame
 * writes an int version followed by PersistentData, building it in memory and then replacing the
 * file. LoadGame passes data to PersistentData only when the stored version equals m_nVersion; any
 * other version, or a missing file, leaves the in-memory data as it was.
 */
using UnityEngine;
using System.IO;        // For saving and loading of save file states.

public class CSaveFileHeader 
{
    public const int m_nVersion = 11;
    
    public CSaveFileHeader()
    {
    }
}

public static class SaveSystem
{
	public static string getSaveFilePath() 
	{
		string sAppFile  = Application.persistentDataPath;
		sAppFile += "/WordGameSave.sav";
		return sAppFile;
	}
	
	public static bool bHasSaveFile()
	{
		return File.Exists(getSaveFilePath());
	}
	

	
	public static void SaveGame()
	{
		string sAppFile = getSaveFilePath();
		MemoryStream memStream = new MemoryStream();
		BinaryWriter binWriter = new BinaryWriter(memStream);
		
		// Write Version information
		binWriter.Write(CSaveFileHeader.m_nVersion);
		
		PersistentData.Save(binWriter);
		
		// The stream is rewound before WriteTo, and the file is opened with FileMode.Create, which
		// truncates any older, longer save.
		memStream.Seek(0, SeekOrigin.Begin);
		
		FileStream fout = new FileStream(sAppFile, FileMode.Create);
		memStream.WriteTo(fout);
		fout.Close();
		binWriter.Close();
		memStream.Close();
	}
	
	public static void LoadGame()
	{
		Debug.Log ("Loading Game");
		string sAppFile = getSaveFilePath();
		if(File.Exists(sAppFile)) 
		{
			FileStream fin = new FileStream(sAppFile, FileMode.Open); 
			
			BinaryReader reader = new BinaryReader(fin);
			try
			{
				int nVersion = reader.ReadInt32();
			
				// A file with a different version is read no further and produces no log message.
				if(nVersion == CSaveFileHeader.m_nVersion)
				{	
					PersistentData.Load(reader, nVersion);
					
					Debug.Log ("Game loaded properly.");
				}
			}
			catch (EndOfStreamException)
			{
				Debug.Log("vLoadGame:: Save file is cut short: " + sAppFile);
			}
			finally
			{
				reader.Close();
				fin.Close();
			}
		}
		else
		{
			Debug.Log("vLoadGame:: Unable to open file: " + sAppFile);

		}
	}
}
