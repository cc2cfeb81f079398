/*
 * Turns the player pivot and runs a hold, charge and release cycle for thrown ammo, driven by the
 * arrow keys with Space or C, or by touch swipes. throwAmmo spawns an object from a clip and keeps
 * it kinematic at the hand guide, its launch speed grows while the key is held, and ReleaseAmmo
 * hands it to physics. A non-null currentAmmo means something is in hand, while ammo keeps
 * pointing at the last spawned object even after release. isPanicked is written from outside and
 * doubles key turning speed, and SetControlsEnabled or Die stops all input handling.
 */
using System;
using System.Linq;
using UnityEngine;
using Boo.Lang.Runtime;
using Object = UnityEngine.Object;
using Array = System.Array;
[System.Serializable]
public class Player : MonoBehaviour
{
    /// <summary>
    /// Used two ways: with a turn key held it is degrees per second scaled by Time.deltaTime; with
    /// no turn key it is eased toward angularSpeedTarget and applied as degrees per frame.
    /// </summary>
    public float angularSpeed;
    public float angularSpeedTarget;
    public float maxAngularSpeed = 60;
    public float angularAcceleration = 30;
    public float rockInitialSpeed = 4;
    private float rockActualSpeed;
    public float rockMaxSpeed = 6;
    /// <summary>
    /// Added per second of holding to rockActualSpeed; with the defaults, 4 plus 3 per second
    /// reaches the cap of 6 after about 0.67 s.
    /// </summary>
    public float longPressFactor = 3;
    public Transform aimGuide;
    private GameObject currentAmmo;
    private string currentAmmoType;
    private Transform holdAmmoGuide;
    public Transform spawnPoint;
    public AudioClip prepareAudio;
    public AudioClip[] gruntAudio;
    public AmmoClip clip;
    public AmmoClipMolotov molotovClip;
    public bool isPanicked;
    public int score;
    private GameObject ammo;
    public bool isAlive = true;
    private bool controlsEnabled = true;
    private Animation throwAnimation;
    /// <summary>
    /// Per-frame multiplier on the throw animation speed while a key is held; at 0.97 over 30
    /// frames the speed falls to about 0.40 of its start.
    /// </summary>
    private float adaptThrowSpeed = 1;
    private float throwPower;
    private float turnAmount;
    /// <summary>
    /// Lerp fraction for easing angularSpeed, advanced by deltaTime / asmoothSpeed and capped at 1;
    /// with asmoothSpeed 2 it reaches 1 after 2 seconds.
    /// </summary>
    private float asmooth;
    private float asmoothSpeed = 1;
    public virtual void Start()
    {
        // Both lookups go by scene object name, and Update and throwAmmo need both objects to
        // exist.
        throwAnimation = (Animation) GameObject.Find("player").GetComponentInChildren(typeof(Animation));
        holdAmmoGuide = GameObject.Find("Cube_001").transform;
    }
    public virtual void throwAmmo(string ammoType,bool isMolotov)
    {
        // A molotov replaces whatever was spawned last, destroying that object even if it was
        // already thrown, and clears currentAmmo so a new one can be taken.
        if(isMolotov&&(ammo!=null))
        {
            Destroy(ammo);
            currentAmmo = null;
        }
        if(currentAmmo==null)
        {
            currentAmmoType = ammoType;
            currentAmmo = clip.GetAmmo();
            if(isMolotov)
            {
                currentAmmo = molotovClip.GetAmmo();
            }
            // A null result means the clip gave nothing, so nothing spawns and currentAmmo stays
            // null, letting the next press try again.
            if(currentAmmo!=null)
            {
                ammo = (GameObject) Instantiate(currentAmmo,holdAmmoGuide.position,aimGuide.rotation);
                // Kinematic so it rides the hand guide without gravity or collisions until
                // ReleaseAmmo.
                ammo.rigidbody.isKinematic = true;
                rockActualSpeed = rockInitialSpeed;
                adaptThrowSpeed = 0.97f;
                audio.clip = prepareAudio;
                audio.Play();
                throwAnimation.Rewind("ArmatureAction_001");
                throwAnimation["ArmatureAction_001"].speed = 1;
                throwAnimation.Play();
            }
        }
    }
    public virtual void Update()
    {
        if(!controlsEnabled)
        {
            return ;
        }
        int turnMultiplier = 1;
        if(isPanicked)
        {
            turnMultiplier = 2;
        }
        // Right arrow wins when both are held; left is only checked when right is neither held nor
        // just released.
        if(Input.GetKey(KeyCode.RightArrow))
        {
            angularSpeed += angularAcceleration * Time.deltaTime;
            angularSpeed = Mathf.Clamp(angularSpeed,0,maxAngularSpeed);
            transform.Rotate(Vector3.up * angularSpeed * turnMultiplier * Time.deltaTime);
        }
        else
        {
            if(Input.GetKeyUp(KeyCode.RightArrow))
            {
                angularSpeed = 0;
            }
            else
            {
                if(Input.GetKey(KeyCode.LeftArrow))
                {
                    angularSpeed += angularAcceleration * Time.deltaTime;
                    angularSpeed = Mathf.Clamp(angularSpeed,0,maxAngularSpeed);
                    transform.Rotate(- Vector3.up * angularSpeed * turnMultiplier * Time.deltaTime);
                }
                else
                {
                    if(Input.GetKeyUp(KeyCode.LeftArrow))
                    {
                        angularSpeed = 0;
                    }
                }
            }
        }
        if(Input.GetKeyDown(KeyCode.Space))
        {
            throwAmmo("rock",false);
        }
        else
        {
            if(Input.GetKeyDown(KeyCode.C))
            {
                throwAmmo("molotov",true);
            }
        }
        if((ammo!=null)&&(currentAmmo!=null))
        {
            // Charging: launch speed climbs toward rockMaxSpeed and the held object is pinned to
            // the hand each frame.
            if(Input.GetKey(KeyCode.Space)||Input.GetKey(KeyCode.C))
            {
                rockActualSpeed += longPressFactor * Time.deltaTime;
                rockActualSpeed = Mathf.Min(rockActualSpeed,rockMaxSpeed);
                ammo.transform.position = holdAmmoGuide.position;
                ammo.transform.rotation = aimGuide.rotation;
                throwAnimation["ArmatureAction_001"].speed = throwAnimation["ArmatureAction_001"].speed * adaptThrowSpeed;
            }
        }
        // The released key must match the held type, so letting go of Space while a molotov is
        // held leaves it in hand.
        if(Input.GetKeyUp(KeyCode.Space)&&(currentAmmo!=null)&&currentAmmoType.Equals("rock"))
        {
            ReleaseAmmo();
            ((AmmoRock) ammo.GetComponent(typeof(AmmoRock))).Thrown();
        }
        if(Input.GetKeyUp(KeyCode.C)&&(currentAmmo!=null)&&currentAmmoType.Equals("molotov"))
        {
            ReleaseAmmo();
        }
        if(!Input.GetKey(KeyCode.RightArrow)&&!Input.GetKey(KeyCode.LeftArrow))
        {
            asmooth += Time.deltaTime / asmoothSpeed;
            asmooth = Mathf.Min(asmooth,1);
            angularSpeed = Mathf.Lerp(angularSpeed,angularSpeedTarget,asmooth);
            transform.Rotate(Vector3.up * angularSpeed);
            if((ammo!=null)&&(currentAmmo!=null))
            {
                ammo.transform.position = holdAmmoGuide.position;
                ammo.transform.rotation = aimGuide.rotation;
            }
        }
        foreach(Touch finger in UnityEngine.Input.touches)
        {
            if(finger.phase==UnityEngine.TouchPhase.Began)
            {
                // A new touch cancels any swipe turn and restarts the throw-power count; in panic
                // the throw animation goes back to its first frame.
                angularSpeedTarget = 0;
                angularSpeed = 0;
                asmoothSpeed = 0.1f;
                throwPower = 0;
                if(isPanicked)
                {
                    throwAnimation.Stop();
                    throwAnimation.Rewind("ArmatureAction_001");
                }
                else
                {
                    if(throwAnimation.isPlaying)
                    {
                        throwAnimation["ArmatureAction_001"].speed = 6;
                    }
                }
            }
            if(finger.phase==UnityEngine.TouchPhase.Moved)
            {
                Debug.Log("Phase moved!");
                Vector2 swipeDir = new Vector2(0,0);
                Vector2 speed = new Vector2(0,0);
                Debug.Log("px: "+finger.deltaPosition.x + " py: "+finger.deltaPosition.y + " dt: "+finger.deltaTime);
                throwPower += finger.deltaPosition.y;
                swipeDir.y = finger.position.y;
                swipeDir.x += finger.deltaPosition.x;
                // Squares the horizontal move relative to screen width but keeps its sign, so
                // small drags turn gently; e.g. width 1000 and a 20 px move give 62500 × 400 /
                // 1,000,000 = 25, and -10 px gives -6.25.
                turnAmount = 62500 * (swipeDir.x * Mathf.Abs(swipeDir.x) / (Screen.width * Screen.width));
                angularSpeedTarget = turnAmount;
                // Vertical speed in screen heights per second; deltaTime is raised to at least
                // 0.001 so a zero frame time cannot divide by zero.
                speed.y = finger.deltaPosition.y / Screen.height / Mathf.Clamp(finger.deltaTime,0.001f,finger.deltaTime);
                // Once upward drag in this touch passes 100 px, finger 0 picks up a rock and
                // finger 1 a molotov.
                if(throwPower>100)
                {
                    if(finger.fingerId==0&&(currentAmmo==null)&&(throwAnimation.isPlaying==false))
                    {
                        throwAnimation.Play();
                        throwAmmo("rock",false);
                    }
                    if(finger.fingerId==1&&(currentAmmoType!="molotov"||currentAmmo==null))
                    {
                        throwAmmo("molotov",true);
                        if((currentAmmo!=null)&&throwAnimation.isPlaying==false)
                        {
                            throwAnimation.Play();
                        }
                        if(currentAmmo==null)
                        {
                            throwAnimation.Stop();
                            throwAnimation.Rewind("ArmatureAction_001");
                        }
                    }
                }
                if(throwAnimation.isPlaying==true)
                {
                    // Swipe speed drives the arm animation, limited to between -3 and 3.
                    float animationSpeed = Mathf.Clamp(speed.y,-3,3);
                    Debug.Log("Animation speed: "+animationSpeed);
                    throwAnimation["ArmatureAction_001"].speed = animationSpeed;
                }
                asmooth = 0;
                asmoothSpeed = 2;
                Debug.Log("speed: "+speed.x + " angular: "+angularSpeedTarget);
            }
            else
            {
                if(finger.phase==UnityEngine.TouchPhase.Ended)
                {
                    angularSpeedTarget = 0;
                    asmooth = 0;
                    asmoothSpeed = 2;
                    if(currentAmmo!=null)
                    {
                        // Strength is upward drag as a fraction of half the screen height, clamped
                        // to 0..1 by Lerp; e.g. height 800 and 200 px give 200 / 400 = 0.5, times
                        // 6 = 3, and downward drags give 0.
                        rockActualSpeed = Mathf.Lerp(0,1,throwPower / (Screen.height / 2)) * rockMaxSpeed;
                        ReleaseAmmo();
                        if(currentAmmoType.Equals("rock"))
                        {
                            ((AmmoRock) ammo.GetComponent(typeof(AmmoRock))).Thrown();
                        }
                    }
                    throwPower = 0;
                }
            }
        }
    }
    public virtual void ReleaseAmmo()
    {
        if(ammo!=null)
        {
            ammo.rigidbody.isKinematic = false;
            // VelocityChange ignores mass, so rockActualSpeed is the speed added along the
            // object's local right axis.
            ammo.rigidbody.AddRelativeForce(Vector3.right * rockActualSpeed,ForceMode.VelocityChange);
            ammo.rigidbody.AddRelativeTorque(UnityEngine.Random.insideUnitSphere * UnityEngine.Random.Range(100,1000));
            // The integer Range excludes its upper bound, so the index stays in range, but
            // gruntAudio needs at least one clip.
            audio.clip = gruntAudio[UnityEngine.Random.Range(0,gruntAudio.Length)];
            audio.Play();
        }
        // Speeds up the rest of the throw animation; clearing currentAmmo frees the hand while
        // ammo still references the thrown object.
        throwAnimation["ArmatureAction_001"].speed = 3;
        currentAmmo = null;
    }
    public virtual void SetControlsEnabled(bool newVal)
    {
        controlsEnabled = newVal;
    }
    public virtual void AddMolotov()
    {
        molotovClip.MaxAmmo();
    }
    public virtual void Die()
    {
        isAlive = false;
        controlsEnabled = false;
    }
}
