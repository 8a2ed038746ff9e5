/*
 * Holds the player count and, for up to four players, the chosen character and pet indices into
 * the characterTypes and petTypes prefab lists. Awake seeds every slot with a random pick so
 * players who never choose still have one.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerManager : MonoBehaviour {

	public const int MAX_PLAYERS = 4;
	public static PlayerManager instance;
	public int playerCount;
	public int[] playerCharacters;
	public int[] playerpets;
	public List<GameObject> characterTypes;
	public List<GameObject> petTypes;
	public List<GameObject> inGameCharacters;
	public int currentPlayer = 0;

	void Awake(){
		instance = this;
		playerCharacters = new int[MAX_PLAYERS];
		playerpets = new int[MAX_PLAYERS];
		PreRandomPlayers ();
	}
	void PreRandomPlayers(){
		for(int i = 0; i < MAX_PLAYERS; i++){
			// Integer Random.Range excludes the upper bound, so e.g. three character types give 0,
			// 1 or 2.
			playerCharacters [i] = Random.Range (0,characterTypes.Count);
			playerpets [i] = Random.Range (0,petTypes.Count);
		}
	}

	/// <summary>
	/// Writes the slot of the given player (0-based, as currentPlayer).
	/// </summary>
	public void SetCharacterAndPetOfPlayer(int playerNumber, int characterNumber, int petNumber){
		// playerNumber must be 0 to 3, the array length set in Awake.
		playerCharacters [playerNumber] = characterNumber;
		playerpets [playerNumber] = petNumber;
	}

	public void SetCurrentPlayer(int currentPlayer){
		this.currentPlayer = currentPlayer;
	}
}
