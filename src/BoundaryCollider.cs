/*
 * Ends the round when a projectile touches this boundary: the projectile is destroyed, then
 * IsFreeForm picks which controller's game-over handler runs.
 */
using UnityEngine;

public class BoundaryCollider : MonoBehaviour {

	private MainGameController _mainGameController;
    private FreeFormGameController _freeFormGameController;

    public bool IsFreeForm;

	// Use this for initialization
	void Start () {
		// Both controllers are looked up on the same GameController object, but only the one
		// chosen by IsFreeForm is used.
		_mainGameController = GameObject.Find("GameController").GetComponent<MainGameController>();
        _freeFormGameController = GameObject.Find("GameController").GetComponent<FreeFormGameController>();
	}
	
	// Update is called once per frame
	void Update () {	
	}

	void OnCollisionEnter(Collision col){			
		if(col.gameObject.tag == "projectile"){
			Destroy(col.gameObject);
            if (IsFreeForm) {
                _freeFormGameController.HandleGameOver(IsFreeForm);
            } else {
                _mainGameController.HandleGameOver();
            }  
		}
	}
}
