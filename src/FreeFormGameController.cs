using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class BoxItem {
    public Vector2 BoxPosition { get; set; }
    public int BoxScale { get; set; }
}

/// <summary>
/// Free-form mode uses one colour per round. Clocks are placed at random inside LeftTop and
/// RightBottom, and each hit replaces the active clock with the struck one.
/// </summary>
public class FreeFormGameController : MonoBehaviour {
    
    public Color[] Colors;
    public GameObject ActiveClock;

    private GameObject _boxPrefab;

    public Material[] BoxMaterialList;
    public Material[] RingMaterialList;
    public Sprite NeedleActiveSprite;
    public Sprite NeedleInactiveSprite;

    public List<Material> BoxMaterials;
    public Dictionary<ColorCode, Material> BoxMaterialsDic;
    public List<Material> RingMaterials;

    public GameObject GameOverPanel;
    
    private int _activeClocks;

    private int colorCount;
    private int colorSpace;

    private ProjectileShooter _projectileShooter;
    public Vector2 LeftTop;
    public Vector2 RightBottom;

    public Text lblScore;
    public Text lblBestScore;
    private int score;
    private SoundManager soundManager;

    private Material SelectedBoxMaterial;
    private Material SelectedRingMaterial;

    private List<GameObject> _boxesList;
    private List<BoxItem> BoxesList;
    private ColorCode CurrentColorCode;

	// Use this for initialization
	void Start () {
        soundManager = GameObject.Find("SoundController").GetComponent<SoundManager>();
        score = 0;
        lblScore.text = score.ToString();

        lblBestScore.text = MainGame.Instance.bestScore.ToString();

		_projectileShooter = GetComponent<ProjectileShooter>();

        // This list is populated with the color list of the boxes
        BoxMaterials = new List<Material> { BoxMaterialList[0], BoxMaterialList[1], BoxMaterialList[2], BoxMaterialList[3], BoxMaterialList[4] };

        // The order here must match RingMaterials and the index-to-colour mapping in
        // InitActiveLevel: 0 green through 4 red. BoxMaterialList needs at least five entries.
        BoxMaterialsDic = new Dictionary<ColorCode, Material>()
        {
            {ColorCode.GREEN, BoxMaterialList[0]},
            {ColorCode.BLUE, BoxMaterialList[1] },
            {ColorCode.ORANGE, BoxMaterialList[2] },
            {ColorCode.PURPLE, BoxMaterialList[3] },
            {ColorCode.RED, BoxMaterialList[4] }
        };

        // Resources.Load returns null for a missing path, which would leave that colour without a
        // ring material.
        RingMaterials = new List<Material>() {
                                                    Resources.Load<Material>("Materials/Rings/ring_green"),
			                                        Resources.Load<Material>("Materials/Rings/ring_blue"),
			                                        Resources.Load<Material>("Materials/Rings/ring_orange"),
			                                        Resources.Load<Material>("Materials/Rings/ring_purple"),
			                                        Resources.Load<Material>("Materials/Rings/ring_red")
                                             };

		//Register shoot button event
		GameObject.Find("btnShoot").GetComponent<Button>().onClick.AddListener(() => {

            // When the shooter button is clicked, Get the ColorCode of the current color for the ActiveClock and pass it to the ShootProjectile().
			var activeColorCode = ActiveClock.GetComponent<ClockController>().GetActiveColor();
			// In this mode ColorCount is 1, so the shot colour is always CurrentColorCode.
			_projectileShooter.ShootProjectile(activeColorCode);
		});


        GameObject.Find("btnHome").GetComponent<Button>().onClick.AddListener(() =>
        {
            soundManager.PlayClickSound();
            Constants.SceneToLoad = "home";
            SceneManager.LoadSceneAsync("loading_scene", LoadSceneMode.Single);
        });

            //Pass the materials list to the projectile
        _projectileShooter.BoxMaterials = BoxMaterialsDic;

		//Load prefab from resources
		_boxPrefab = Resources.Load("clock_box") as GameObject;
		// The coroutine's only yield is at its end, so boxes and ActiveClock already exist when
		// Start continues.
		StartCoroutine(InitActiveLevel());

        //Create new color space based on the color count of clock box
        colorCount = 1;
        // With one colour the colour space is the full 360 degrees.
        colorSpace = 360 / colorCount;
    }

    public void HandleCollision(GameObject newActiveObject)
    {
        StartCoroutine(HandleClockDestroy(newActiveObject));
    }

    /// <summary>
    /// The old active clock shrinks for 0.1 s, then leaves the list before CreateNewClock so its
    /// area is free again.
    /// </summary>
    IEnumerator HandleClockDestroy(GameObject newActiveObject)
    {
        //Collapse the ClockBox that got hit by the right color
        iTween.ScaleTo(ActiveClock, iTween.Hash("x", 0, "y", 0, "z", 0, "easetype", iTween.EaseType.linear, "time", 0.1f));
        yield return new WaitForSeconds(0.1f);

        //After the scale is 0, we got nothing to do with this object, destroy it
        DeleteClockObject(ActiveClock);
        Destroy(ActiveClock);

        _activeClocks = _activeClocks - 1;
        //Set the newActiveObject as the ActiveClock
        ActiveClock = null;
        ActiveClock = newActiveObject;
        //Since it is now the active object, start the clock animation
        ActiveClock.GetComponent<ClockController>().ActivateClock();

        //Set the Projectile controllers ActiveClock to the new active clock.
        GetComponent<ProjectileShooter>().ActiveClock = ActiveClock;

        score++;
        lblScore.text = score.ToString();

        // When the ball hits, create a new clock
        CreateNewClock();

        soundManager.PlayActiveSound();
    }

    private void DeleteClockObject(GameObject objToDelete)
    {
        _boxesList.Remove(objToDelete);
    }

    private void CreateNewClock()
    {
        // The integer Random.Range excludes its maximum, giving 0 or 1: an even chance of scale 1
        // or 0.5.
        float randomWeight = Random.Range(0, 2);

        float scale = 0.5f;
        if (randomWeight == 0)
            scale = 1f;

        GameObject clockBox = null;
        // Keeps drawing random positions until one fits. It does not return while no free spot
        // exists.
        while (clockBox == null)
        {
            clockBox = CreateNewClockBox(scale);
        }

        _boxesList.Add(clockBox);

    }

    /// <summary>
    /// Each existing box is padded by 0.1. A box at (2, 3) with scale 1 tests as x 1.9 to 3.1 and y
    /// 2.9 to 4.1. Touching edges are not an overlap.
    /// </summary>
    private bool ValidateBoxNewPosition(Vector3 pos, float scale)
    {
        Rect newRect = new Rect(pos.x, pos.y, scale, scale);
        foreach (var obj in _boxesList)
        { 
            Rect rect = new Rect(obj.transform.position.x- 0.1f, obj.transform.position.y - 0.1f, obj.transform.localScale.x + 0.2f, obj.transform.localScale.y + 0.2f);
            if (rect.Overlaps(newRect))
            {
                return false;
            }
        }
        return true;
    }

	/// <summary>
	/// Nine boxes are built. smallBoxes is 0 to 8, so at least one box is large. A failed placement
	/// is retried by stepping i back.
	/// </summary>
	IEnumerator InitActiveLevel(){

        //Random active color selection
        int selectedColor = Random.Range(0, 5);
        // This mapping must follow the order of BoxMaterials, RingMaterials and BoxMaterialsDic.
        if (selectedColor == 0) CurrentColorCode = ColorCode.GREEN;
        else if (selectedColor == 1) CurrentColorCode = ColorCode.BLUE;
        else if (selectedColor == 2) CurrentColorCode = ColorCode.ORANGE;
        else if (selectedColor == 3) CurrentColorCode = ColorCode.PURPLE;
        else if (selectedColor == 4) CurrentColorCode = ColorCode.RED;
        
        // The selected materials are read by CreateNewClockBox, so they must be set before any box
        // is made.
        SelectedBoxMaterial = BoxMaterials[selectedColor];
        SelectedRingMaterial = RingMaterials[selectedColor];

        BoxesList = new List<BoxItem>();
        _boxesList = new List<GameObject>();

        int totalBoxes = 9;

        int smallBoxes = Random.Range(0, totalBoxes);
        int largeBoxes = totalBoxes - smallBoxes;

        for (int i = 0; i < largeBoxes; i++)
        {
            GameObject clockBox = CreateNewClockBox(1f);
            if (clockBox != null)
            {
                _boxesList.Add(clockBox);
            }
            else
            {
                i--;
            }
        }

        for(int i = 0; i < smallBoxes; i++)
        {
            GameObject clockBox = CreateNewClockBox(0.5f);
            if (clockBox != null)
            {
                _boxesList.Add(clockBox);
            }
            else
            {
                i--;
            }
        }

        //Reverse the rotation of randomly picked clocks
        while (selectedColor < totalBoxes)
        {
            // Indexing up to 9 is valid because both loops above leave exactly nine boxes.
            ClockController clockController = _boxesList[Random.Range(0, totalBoxes)].GetComponent<ClockController>();
            if (!clockController.IsReverse)
            {
                clockController.IsReverse = true;
            }
            else
            {
                selectedColor--;
            }
            selectedColor++;
        }

        Constants.IsGameOver = false;
        //Pick a random clock to active and start the game
        ActiveClock = _boxesList[Random.Range(0, totalBoxes)];
        //Pick a random clock to start
        ActiveClock.GetComponent<ClockController>().IsActive = true;

        //Reassign to projectile shooter object
        _projectileShooter.ActiveClock = ActiveClock;
        Constants.IsGameOver = false;
        yield return null;
	}

    private GameObject CreateNewClockBox(float scale)
    {
        // Float Random.Range includes both ends and accepts either order, so LeftTop.y may be
        // above RightBottom.y.
        float x = Random.Range(LeftTop.x, RightBottom.x);
        float y = Random.Range(LeftTop.y, RightBottom.y);

        Vector3 position = new Vector3(x, y, 0f);

        //Initiliaze new object

        if (ValidateBoxNewPosition(position, scale))
        {
            GameObject clockBox = Instantiate(_boxPrefab);
            ClockController clockController = clockBox.GetComponent<ClockController>();

            //Assign colorMatrial and ringMaterial directly            
            clockController.ActiveRingMaterial = SelectedRingMaterial;
            clockController.SetClockBoxMaterials(SelectedBoxMaterial, NeedleInactiveSprite,
                clockController.ActiveRingMaterial);

            //Generate random spin speed for rotation of needle
            float speedOfNeedle = Constants.Speeds[Random.Range(0, Constants.Speeds.Length)];
            float speedOfRing = Constants.RingSpeeds[Random.Range(0, Constants.RingSpeeds.Length)];



            // A single-entry ColorsList with ColorCount 1 makes every shot match every clock this
            // round.
            clockController.ActivColor = CurrentColorCode;
            // Set before the new clock's Start, which then applies IsReverse on top of these
            // values.
            clockController.SetSpeed(speedOfNeedle, speedOfRing);
            clockController.ColorCount = 1;
            clockController.ColorsList = new ColorCode[] { CurrentColorCode };
            clockController.IsActive = false;
            clockController.IsFreeForm = true;

            //Instantiate at given position
            clockBox.transform.position = position;
            // localScale.x and localScale.y are what ValidateBoxNewPosition treats as the box
            // size.
            clockBox.transform.localScale = new Vector3(scale, scale, scale);
          
            return clockBox;
        }

        return null;
    }

    public void CheckLevelCompletion(){
    }

    /// <summary>
    /// All boxes are destroyed and the list emptied. The record flag compares the score with
    /// bestScore, which this method does not update.
    /// </summary>
    public void HandleGameOver(bool IsFreeform) {

        Constants.IsGameOver = true;
        soundManager.PlayFailureSound();

        foreach(var obj in _boxesList) {

            Destroy(obj);
        }
        _boxesList.Clear();

        if(IsFreeform) {
            GameOverPanel.GetComponent<GameOverHandler>().SetGameoOverPopupFreeForm(this.score, this.score > MainGame.Instance.bestScore);            
        }
        else {
            GameOverPanel.GetComponent<GameOverHandler>().SetGameOverPopup(_activeClocks == 1, 0);
        }
        
        GetComponent<AdsController>().ShowInterstitialAd();
        GameOverPanel.SetActive(true);


    }
    // Update is called once per frame
    void Update () {
        // On Android the back button arrives as KeyCode.Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            soundManager.PlayClickSound();
            Constants.SceneToLoad = "home";
            SceneManager.LoadSceneAsync("loading_scene", LoadSceneMode.Single);
        }
    }
}
