/*
 * Runs one clock box. It sets the needle and ring spin speeds, caches their z angles each frame,
 * and maps the angle between them to a color in ColorsList. When a projectile hits a clock that is
 * not the controller's ActiveClock and the colors match, the projectile is destroyed and this
 * clock is handed to the controller through HandleCollision. In main mode a wrong color ends the
 * game. Speeds given to SetSpeed take effect only if it is called before Start, because Start
 * copies them into the ObjectRotation components.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClockController : MonoBehaviour {
	private MainGameController mainGameController;
    private FreeFormGameController freeFormGameController;
	public GameObject Needle;
	public GameObject NeedleEdge;
	public GameObject Ring;

	public GameObject ClockNeedle;

	public Material ActiveRingMaterial;
	public Material BlockActiveMaterial;

	public Sprite ActiveNeedleSprite;
	public Sprite InactiveNeedleSprite;
    

	public float RotationSpeedNeedle = 0.1f;
	public float RotationSpeedRing = 0.1f;

	public int ColorCount;
    public ColorCode[] ColorsList;
    public ColorCode ActivColor;

    public bool IsActive;
    public bool IsReverse;

    private float angleDiff = 0f;

    public bool IsFreeForm;

    //Angle of the needle and the ring on the object respectively
    private float needleAngle;
    private float ringAngle;    

	//Use this for initialization
	void Start () {
		mainGameController = GameObject.Find("GameController").GetComponent<MainGameController>();
        freeFormGameController = GameObject.Find("GameController").GetComponent<FreeFormGameController>();
		// An inactive clock hides its ring, and an active one shows it and switches to the active
		// materials.
		if(!IsActive)
			Ring.SetActive(false);
		else
			ActivateClock();
        if(IsReverse)
        {
            // SetSpeed already stored the ring speed negated, so SetSpeed(0.2, 0.1) followed by
            // reversing gives a needle speed of -0.2 and a ring speed of 0.1.
            RotationSpeedNeedle = -RotationSpeedNeedle;
            RotationSpeedRing = -RotationSpeedRing;
        }

        // These float values are copied, so changing the fields after Start does not reach the
        // rotation components.
        Needle.GetComponent<ObjectRotation>().RotationSpeed = RotationSpeedNeedle;
		Ring.GetComponent<ObjectRotation>().RotationSpeed = RotationSpeedRing;
        	
	}    

    public Transform GetActiveClockTransform()
    {
        return Needle.transform;
    }

    public Transform GetActiveClockEdgeTransform()
    {
        return NeedleEdge.transform;
    }

    // Update is called once per frame
    void Update () {
        //Get the angle of the ring and the needle on every Update()
        needleAngle = Needle.GetComponent<Transform>().rotation.eulerAngles.z;
        // eulerAngles.z lies from 0 up to but not including 360, and GetActiveColor reads these
        // values as cached by the last Update.
        ringAngle = Ring.GetComponent<Transform>().rotation.eulerAngles.z;

    }

    void OnCollisionEnter(Collision col)
    {
        if (IsFreeForm)
        {
            // A hit on the current active clock is ignored. In free-form mode a wrong color is
            // also ignored, and the projectile is left alive.
            if (col.gameObject.tag == "projectile" && this.gameObject != freeFormGameController.ActiveClock)
            {
                if (ActivColor == col.gameObject.GetComponent<ProjectileObj>().ActivColorCode)
                {
                    Destroy(col.gameObject);                  
                    StartCoroutine(StopAnimations());
                    freeFormGameController.HandleCollision(this.gameObject);
                }
            }
        }
        else
        {
            if (col.gameObject.tag == "projectile" && this.gameObject != mainGameController.ActiveClock)
            {
                if (ActivColor == col.gameObject.GetComponent<ProjectileObj>().ActivColorCode)
                {
                    Destroy(col.gameObject);
                    StartCoroutine(StopAnimations());
                    mainGameController.HandleCollision(this.gameObject);
                }
                else
                {
                    // Only main mode punishes a wrong color with game over.
                    Destroy(col.gameObject);
                    mainGameController.HandleGameOver();
                }
            }
        }
    }

	IEnumerator StopAnimations(){
		iTween.Stop(Needle);
		iTween.Stop(Ring);
		yield return null;
	}

	/// <summary>
	/// The controllers call this when this clock becomes the active one, and Start calls it for a
	/// clock that begins active.
	/// </summary>
	public void ActivateClock(){
		IsActive = true;
        Ring.SetActive(true);
        SetClockBoxMaterials(BlockActiveMaterial, ActiveNeedleSprite, ActiveRingMaterial);
	}

	public void SetClockBoxMaterials(Material boxMaterial, Sprite needleSprite, Material ringMaterial){
        this.GetComponent<MeshRenderer>().material = boxMaterial;
        Ring.gameObject.GetComponent<MeshRenderer>().material = ringMaterial;
		// The sprite goes on ClockNeedle, while the rotation that is read comes from Needle.
		ClockNeedle.gameObject.GetComponent<SpriteRenderer>().sprite = needleSprite;
	}

	public void SetSpeed(float needleSpeed, float ringSpeed){
		RotationSpeedNeedle = needleSpeed;
		// Only the ring speed is stored negated, relative to the value passed in.
		RotationSpeedRing = -ringSpeed;
	}

    /// <summary>
    /// Called before the first Update, both angles are 0, so the result is the first color.
    /// </summary>
    public ColorCode GetActiveColor() {

        
        //Get the absolute angle difference of the ring and the needle
        if (ringAngle > needleAngle)
        {
            // This equals the needle angle minus the ring angle, wrapped into 0 to 360. With ring
            // 100 and needle 30 it gives 290; with ring 30 and needle 100 it gives 70; equal
            // angles give 0.
            angleDiff = 360f - Mathf.Abs(ringAngle - needleAngle);            
        }
        else
        {
            angleDiff = Mathf.Abs(ringAngle - needleAngle);
        }

        //Divide the 360 into number of colors and find the index of the current angle                
        int colorStep = (360 / ColorCount);
        // colorStep uses integer division. With ColorCount 4 it is 90, and a difference of 200
        // gives index 2. With ColorCount 1 every angle gives index 0. A ColorCount of 0 throws on
        // the division.
        int colorIndex = (int) (angleDiff / colorStep);
        
        //Return the ColorCode at the found index
        return ColorsList[colorIndex];
    }
}
