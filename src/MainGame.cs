/*
 * A plain C# singleton, not a component, that is created the first time SharedInstance is called
 * and passes scene names to Application.LoadLevel.
 */
using UnityEngine;

public class MainGame
{
	// Define signleton
	private static MainGame Instance;
	
	private AudioManager audioManager;
	
	// Get signleton instance
	public static MainGame SharedInstance()
	{
		// The first call creates the instance, and later calls return the same one.
		if( Instance == null)
			Instance = new MainGame();
		
		return Instance;
	}
	
	public void LoadScene(string strFilename)
	{
		Application.LoadLevel(strFilename);
	}
}
