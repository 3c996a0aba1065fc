using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// Level mode: the level's clocks, their colours and ActiveClock are laid out by its scene. A right
/// colour makes the struck clock active; the level is completed when only the active clock is left.
/// </summary>
public class MainGameController : MonoBehaviour {

    public GameObject ActiveClock;
    public Material[] BoxMaterialList;
    public GameObject GameOverPanel;

    private int _activeClocks;
    private ProjectileShooter _projectileShooter;
    private SoundManager soundManager;

	// Use this for initialization
	void Start () {
        soundManager = GameObject.Find("SoundController").GetComponent<SoundManager>();
        _projectileShooter = GetComponent<ProjectileShooter>();

        // Same order as free form: 0 green through 4 red
        _projectileShooter.BoxMaterials = new Dictionary<ColorCode, Material>()
        {
            {ColorCode.GREEN, BoxMaterialList[0]},
            {ColorCode.BLUE, BoxMaterialList[1] },
            {ColorCode.ORANGE, BoxMaterialList[2] },
            {ColorCode.PURPLE, BoxMaterialList[3] },
            {ColorCode.RED, BoxMaterialList[4] }
        };
        _projectileShooter.ActiveClock = ActiveClock;

        //Register shoot button event: the colour under the needle on the active clock's ring is fired
        GameObject.Find("btnShoot").GetComponent<Button>().onClick.AddListener(() => {
            _projectileShooter.ShootProjectile(ActiveClock.GetComponent<ClockController>().GetActiveColor());
        });

        _activeClocks = FindObjectsOfType<ClockController>().Length;
        Constants.IsGameOver = false;
	}

    public void HandleCollision(GameObject newActiveObject)
    {
        StartCoroutine(HandleClockDestroy(newActiveObject));
    }

    /// <summary>
    /// As in free form, but no new clock is placed.
    /// </summary>
    IEnumerator HandleClockDestroy(GameObject newActiveObject)
    {
        //Collapse the old active clock, then destroy it
        iTween.ScaleTo(ActiveClock, iTween.Hash("x", 0, "y", 0, "z", 0, "easetype", iTween.EaseType.linear, "time", 0.1f));
        yield return new WaitForSeconds(0.1f);
        Destroy(ActiveClock);
        _activeClocks = _activeClocks - 1;

        ActiveClock = newActiveObject;
        ActiveClock.GetComponent<ClockController>().ActivateClock();
        _projectileShooter.ActiveClock = ActiveClock;
        soundManager.PlayActiveSound();

        if (_activeClocks == 1)
            HandleGameOver();
    }

    /// <summary>
    /// Ends the level, completed when only the active clock is left and failed otherwise.
    /// </summary>
    public void HandleGameOver()
    {
        Constants.IsGameOver = true;
        soundManager.PlayFailureSound();
        GameOverPanel.GetComponent<GameOverHandler>().SetGameOverPopup(_activeClocks == 1, Constants.ActiveLevel);
        GetComponent<AdsController>().ShowInterstitialAd();
        GameOverPanel.SetActive(true);
    }
}
