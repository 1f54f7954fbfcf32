using UnityEngine;

public class SpawnPositionLoader : MonoBehaviour
{
	//this script is placed on the SpawnPointsParent
	//
	//With this script we turn on the spawn point selected by the player
	//and turn off all the others


	public GameObject[] spawnPositions; //must have same lenght as the level number

	/// <summary>
	/// levelSelectedInGarage must be a valid index into spawnPositions. Otherwise the lookup throws
	/// after every point has already been switched off.
	/// </summary>
	void Awake()
	{
		//first we turn off all spawn points
		for(int i=0; i < spawnPositions.Length; i++)
		{
			spawnPositions [i].SetActive (false);
		}

		//turn on the spawn point selected by the player
		spawnPositions[SaveManager.Instance.state.levelSelectedInGarage].SetActive (true);

	}

}
