/*
 * Creates the Player lazily on first access to the Player property and returns that same instance
 * afterwards.
 */
using UnityEngine;

public class GamePlayer : MonoBehaviour {
	private Player _player;
	
	public GamePlayer() {
	}
	
	public Player Player {
		get {
			if (_player != null) {
				return _player;
			}
			
			InstantiatePlayer();
			return _player;
		}
	}
	
	void Start () {
	}
	
	private void InstantiatePlayer() {
		_player = new Player();
	}
}
