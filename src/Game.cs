/*
 * Car-racing behaviours for Unity. A collision scales a crash sound by impact strength, trigger
 * zones switch a sound controller on and off, and a computer car glides to its first waypoint. The
 * player car turns touch turn buttons, accelerometer tilt or the horizontal axis into wheel
 * torque, steering, engine pitch and spinning wheel models. The player car needs GameScript to
 * report that the game has started before Update does anything. Start also expects the NGUI race
 * panel hierarchy to exist, because it wires the turn buttons to this object.
 */
using System;
using System.Collections;
using UnityEngine;
using Array = UnityScript.Lang.Array;

[Serializable]
public class CrashController : MonoBehaviour
{
    public SoundController sound;
    private Car car;
    public Transform _transform;

    /// <summary>
    /// Caches its own transform, the SoundController on the root object and the Car on this object
    /// before any collision arrives.
    /// </summary>
    public virtual void Awake()
    {
        _transform = transform;
        sound = (SoundController) transform.root.GetComponent(typeof(SoundController));
        car = (Car) transform.GetComponent(typeof(Car));
    }

    public virtual void OnCollisionEnter(Collision collInfo)
    {
        // Collisions without contact points are ignored, because contacts[0] supplies the surface
        // normal below.
        if (enabled && collInfo.contacts.Length > 0)
        {
            // Volume starts from impact speed, reaching full at 12.5 units per second: a relative
            // speed of 10 gives 0.8.
            float volume = Mathf.Clamp01(collInfo.relativeVelocity.magnitude * 0.08f);
            // Head-on hits keep full weight, while glancing ones keep at least 0.3. At speed 10, a
            // head-on hit (dot 1) stays 0.8 and a sideways graze (dot 0) drops to 0.24.
            volume *= Mathf.Clamp01(0.3f + Mathf.Abs(Vector3.Dot(collInfo.relativeVelocity.normalized, collInfo.contacts[0].normal)));
            // Maps the 0..1 strength into 0.5..1, so even a faint touch is half volume: 0.8
            // becomes 0.9 and 0.24 becomes 0.62.
            volume = volume * 0.5f + 0.5f;
            StartCoroutine_Auto(sound.Crash(volume));
        }
    }
}

[Serializable]
public class SoundToggler : MonoBehaviour
{
    public float fadeTime;
    private SoundController soundScript;

    public SoundToggler()
    {
        fadeTime = 1f;
    }

    /// <summary>
    /// Picks whichever SoundController the scene search finds first, which must exist before any
    /// trigger fires.
    /// </summary>
    public virtual void Start() => soundScript = (SoundController) FindObjectOfType(typeof(SoundController));
    public virtual void OnTriggerEnter() => StartCoroutine_Auto(soundScript.ControlSound(true, fadeTime));
    public virtual void OnTriggerExit() => StartCoroutine_Auto(soundScript.ControlSound(false, fadeTime));
}

[Serializable]
public class ComputerCar_Script : MonoBehaviour
{
    public GameObject wayPointContainer;
    public Array waypoints;

    /// <summary>
    /// Collects every Transform under the container except the container itself, then moves this
    /// car to the first one.
    /// </summary>
    public virtual void Start()
    {
        // GetComponentsInChildren includes the container's own Transform, which is why the loop
        // below filters it out.
        waypoints = new Array();
        foreach (Transform child in wayPointContainer.GetComponentsInChildren(typeof(Transform)))
        {
            if(child!=wayPointContainer.transform)
            {
                // Writing at index length appends, so waypoints keep the child search order.
                waypoints[waypoints.length]=child;
            }
        }
        // Needs at least one child under the container, since the first collected waypoint is read
        // unconditionally.
        Transform end=(Transform)waypoints[0];
        // The car starts from where it stands and reaches the waypoint in one second.
        StartCoroutine_Auto(MoveObject(transform,transform.position,end.position,1f));
    }

    public virtual void Update()
    {
    }

    /// <summary>
    /// Advances i by deltaTime/time each frame, so time=2 takes about two seconds. Lerp clamps the
    /// final overshoot past 1, so the object ends exactly on endPos.
    /// </summary>
    public virtual IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
    {
        var i = 0f;
        var rate = 1f / time;
        while (i < 1)
        {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }
    }
}

[Serializable]
public class PlayerCar_Script : MonoBehaviour
{
    public Texture2D leftArrow;
    public Texture2D rightArrow;
    public Texture2D btnNitro;
    public WheelCollider FrontLeftWheel;
    public WheelCollider FrontRightWheel;
    public GameObject wheelDrawing;
    public float[] GearRatio;
    public int CurrentGear;
    public float EngineTorque;
    public float MaxEngineRPM;
    public float MinEngineRPM;
    public float speed;
    public float move;
    public float rotateSpeed;
    public bool isRepeatButtonClick;
    private float EngineRPM;
    public GameScript gameScript;
    private float normalSpeed;
    public GameObject WheelObjectFrontLeft;
    public GameObject WheelObjectFrontRight;
    public GameObject WheelObjectBackLeft;
    public GameObject WheelObjectBackRight;
    private float leftWheelInitialAngle;
    private float rightWheelInitialAngle;
    private float carAngle;
    private bool isWheelRotate;
    private bool isNitro;
    private string debugText;
    private GameObject panelRace;
    private Component[] componentsOfButton;
    private UIButtonMessage messageForPressed;
    private UIButtonMessage messageForReleased;
    private bool isLeftButtonPressed;
    private bool isRightButtonPressed;

    public PlayerCar_Script()
    {
        EngineTorque = 600f;
        MaxEngineRPM = 3000f;
        MinEngineRPM = 1000f;
        speed = 1f;
        rotateSpeed = 0.01f;
        debugText = string.Empty;
    }

    /// <summary>
    /// Finds the race panel by name and points both UIButtonMessage components on each turn button
    /// at this object. The first component is treated as pressed and the second as released, in
    /// GetComponents order.
    /// </summary>
    public virtual void Start()
    {
        panelRace = GameObject.Find("Root2DRace").transform.FindChild("Camera").FindChild("PanelRace").gameObject;
        componentsOfButton=panelRace.transform.FindChild("AnchorLeft").FindChild("ButtonLeftTurn")
                .GetComponents(typeof(UIButtonMessage));
        messageForPressed=componentsOfButton[0] as UIButtonMessage;
        messageForReleased=componentsOfButton[1] as UIButtonMessage;
        messageForPressed.target=gameObject;
        messageForReleased.target=gameObject;
        componentsOfButton=panelRace.transform.FindChild("AnchorRight").FindChild("ButtonRightTurn")
                .GetComponents(typeof(UIButtonMessage));
        messageForPressed=componentsOfButton[0] as UIButtonMessage;
        messageForReleased=componentsOfButton[1] as UIButtonMessage;
        messageForPressed.target=gameObject;
        messageForReleased.target=gameObject;
        gameScript=(GameScript) GameObject.Find("UIGameObject")
                .GetComponent("GameScript");
        // Moves the rigidbody's centre of mass to -1.5 on its local y axis.
        var centerOfMass=rigidbody.centerOfMass;
        centerOfMass.y=-1.5f;
        rigidbody.centerOfMass=centerOfMass;
        // Remembers the inspector speed, so turning can divide it and going straight can restore
        // it.
        normalSpeed=speed;
        isNitro=false;
        // Puts the front wheel models at fixed yaw angles of 260 and 100 degrees.
        WheelObjectFrontLeft.transform.eulerAngles=new Vector3(0, 260, 0);
        WheelObjectFrontRight.transform.eulerAngles=new Vector3(0, 100, 0);
    }

    public virtual void Update()
    {
        if(!gameScript.isGameStarted)
            return;
        iPhoneTouch[] touches=iPhoneInput.touches;
        // Any touch ending while a turn button was repeating clears the turn through moveForward.
        for(int i=0;i<touches.Length;i++)
        {
            if(touches[i].phase==iPhoneTouchPhase.Ended && isRepeatButtonClick)
                moveForward();
        }
        // Drag grows with speed: 50 units per second gives drag 0.2.
        rigidbody.drag=rigidbody.velocity.magnitude/250;
        // Engine RPM is the average front wheel RPM times the current gear ratio. ShiftGears only
        // ever picks gear 2 or 3, so GearRatio needs at least four entries.
        EngineRPM=(FrontLeftWheel.rpm + FrontRightWheel.rpm)/2 * GearRatio[CurrentGear];
        ShiftGears();
        // Pitch rises from 1 with RPM and is capped at 2: 1500 RPM against a max of 3000 gives
        // 1.5.
        audio.pitch=Mathf.Abs(EngineRPM/MaxEngineRPM) + 1;
        if(!(audio.pitch<=2))
            audio.pitch=2;
        // Control 1 steers by tilting the device.
        if(GetPreference("Control")==1)
            UseAccelerometerControl();
        // While a turn is active (move nonzero), drive speed drops to a third of normal.
        if (move == 0)
        {
          speed=normalSpeed;
        } else
        {
          speed=normalSpeed/3;
        }
        // Torque is divided by the gear ratio: 600 torque at ratio 2 and speed 1 gives 300 per
        // front wheel.
        FrontLeftWheel.motorTorque=EngineTorque/GearRatio[CurrentGear] * speed;
        FrontRightWheel.motorTorque=EngineTorque/GearRatio[CurrentGear] * speed;
        // The horizontal axis steers up to 10 degrees either way.
        FrontLeftWheel.steerAngle=10*Input.GetAxis("Horizontal");
        FrontRightWheel.steerAngle=10*Input.GetAxis("Horizontal");
        rotateWheels();
        onCarRotation();
    }

    public virtual void UseAccelerometerControl()
    {
        var tilt=Input.acceleration.y;
        // Tilt inside ±0.1 is a dead zone. Outside it, move is -4 times the tilt, so a tilt of
        // 0.25 gives -1.
        if(tilt>0.1f || !(tilt>=-0.1f))
        {
          move=-4*tilt;
        } else
        {
          move=0;
        }
        debugText=move.ToString();
        if (move != 0)
        {
          // Turns the body by tilt times rotateSpeed each call, while a level device ends the
          // turn.
          transform.Rotate(new Vector3(0, tilt*rotateSpeed, 0));
        } else
        {
          moveForward();
        }
    }

    public virtual void onCarRotation()
    {
    }

    public virtual void rotateWheels()
    {
        // Spins each wheel model about its local z axis by -2×RPM degrees per frame, so the spin
        // rate depends on frame rate.
        WheelObjectFrontLeft.transform.Rotate(new Vector3(0, 0, -2*EngineRPM));
        WheelObjectFrontRight.transform.Rotate(new Vector3(0, 0, -2*EngineRPM));
        WheelObjectBackLeft.transform.Rotate(new Vector3(0, 0, -2*EngineRPM));
        WheelObjectBackRight.transform.Rotate(new Vector3(0, 0, -2*EngineRPM));
    }

    public virtual void ShiftGears()
    {
        // Nitro selects gear 3 and normal driving gear 2.
        if (isNitro)
        {
          CurrentGear=3;
        }
        else
        {
          CurrentGear=2;
        }
    }

    public virtual void restartCar()
    {
    }

    public virtual void moveForward()
    {
        // Clearing move restores full speed on the next Update, and clearing the flag stops
        // touch-end handling from repeating.
        move=0;
        isRepeatButtonClick=false;
    }

    public virtual void moveLeft()
    {
        // Each call turns the body by rotateSpeed degrees and marks the turn as held, which cuts
        // speed to a third.
        transform.Rotate(new Vector3(0, -rotateSpeed, 0));
        move=-1;
        isRepeatButtonClick=true;
    }

    public virtual void moveRight()
    {
        transform.Rotate(new Vector3(0, rotateSpeed, 0));
        move=1;
        isRepeatButtonClick=true;
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        if (collision.contacts.Length <= 0)
            return;
        ContactPoint contactPoint=collision.contacts[0];
        var name=contactPoint.thisCollider.name;
    }

    public virtual void startNitro()
    {
        // Boost ends by name after five seconds. A second call while boosting queues another
        // stopNitro, so the first timer still ends the boost early.
        isNitro=true;
        Invoke("stopNitro",5f);
    }

    public virtual void stopNitro() => isNitro=false;
    public virtual int GetPreference(string key)
    {
        // A missing key is stored as 1 first, so it reads back as 1.
        if(!PlayerPrefs.HasKey(key))
            SetPreference(key,1);
        return PlayerPrefs.GetInt(key);
    }

    public virtual void SetPreference(string key, int v) => PlayerPrefs.SetInt(key,v);
}

[Serializable]
public class WheelAlignment_Script : MonoBehaviour
{
    public WheelCollider CorrespondingCollider;
    public GameObject SlipPrefab;
    private float RotationValue;
    public Transform _transform;

    /// <summary>
    /// Caches this object's transform for later use.
    /// </summary>
    public virtual void Awake() => _transform=transform;
    public virtual void Update()
    {
    }
}

[Serializable]
public class CarOptionsScriptNew : MonoBehaviour
{
}

[Serializable]
public class CarOptionsScriptNewNGUI : MonoBehaviour
{
}
