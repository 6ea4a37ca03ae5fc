/*
 * Keeps the set of completed level indices in memory and mirrors it to BTB.txt under
 * persistentDataPath, one number per line. Reading always adds levels 0, 1 and 2, so they count as
 * completed even on a fresh or empty save.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public static class SaveGameManager
{
	static SaveGameManager(){
		completedLevels = new List<int>();
		completedLevels = ReadGameFromDisk();
	}
	
	private static List<int> completedLevels = new List<int>();
	
	public static void Init()
	{
		completedLevels = new List<int>();
		completedLevels = ReadGameFromDisk();
	}
	
	public static List<int> GetCompletedLevels()
	{
		return completedLevels;
	}//end getcompletedlevels
	
	public static bool HasCompletedLevel( int level )
	{
		return completedLevels.Contains(level);
	}//end hascompleltedlevel
	
	public static int GetHighestUnbeatenLevel()
	{
		// Treats the number of completed levels as the next level to play, so {0,1,2} gives 3.
		// Once every scene is listed, it returns the last index instead.
		if ( completedLevels.Count == Application.levelCount ){
			return completedLevels.Count - 1;
		}
		
		return completedLevels.Count;
	}
	
	public static int GetTotalLevels()
	{
		return Application.levelCount - 1;
	}
	
	public static void SaveCompletedLevel( int level )
	{
		// Duplicates are ignored and do not trigger a write.
		if ( !completedLevels.Contains( level ) )
		{
			completedLevels.Add(level);
			SaveGameToDisk();
		}
	}//end SaveCompletedLevel
	
	public static void ClearSavedGame()
	{
		// Emptying the file and reading it again leaves just levels 0, 1 and 2.
		File.WriteAllText(Application.persistentDataPath + "/BTB.txt", string.Empty);
		completedLevels = ReadGameFromDisk();
	}//end clear saved game
	
	public static void EnableAllLevels() {
		completedLevels = new List<int>();
		for ( int i=0; i<Application.levelCount; i++ ){
			completedLevels.Add( i );
			SaveGameToDisk();
		}
		
	}
	
	private static void SaveGameToDisk()
	{
		// This StreamWriter overwrites the file, writing the whole list each time.
		using (StreamWriter sw = new StreamWriter(Application.persistentDataPath + "/" + "BTB.txt"))
		{
			foreach ( int row in completedLevels )
			{
				sw.WriteLine(row.ToString());
			}
		}
	}//end write game to disk
	
	private static List<int> ReadGameFromDisk()
	{
		List<int> tempList = new List<int>();
		Debug.Log("Trying to Load file from: " + Application.persistentDataPath);
		try
		{
			using (StreamReader sr = new StreamReader(Application.persistentDataPath + "/BTB.txt"))
			{
				string line;
				
				while((line = sr.ReadLine())!=null)
				{
					int read;
					// A line that fails to parse leaves read at 0, so it adds level 0.
					int.TryParse(line, out read);
					tempList.Add(read);
				}
			}
		} catch ( FileNotFoundException ) {
			Debug.Log("Save Game Not Found!  Creating!");
		} catch ( Exception e ) {
			Debug.Log(e.Message);
		}
		
		if ( !tempList.Contains(0) ) tempList.Add(0);
		if ( !tempList.Contains(1) ) tempList.Add(1);
		if ( !tempList.Contains(2) ) tempList.Add(2);
		
		return tempList;
	}//end readgamefrom disk
}//end class
