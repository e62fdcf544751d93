/*
 * Drives one player car. While Moving, each frame moves it along +z at maxSpeed. While Turning, it
 * also slides sideways and pivots around a mass-center transform, with speeds eased by Lerp.
 * Setting Turning resets the eased speeds and picks the pivot from rotateDir, so rotateDir must be
 * set first. Setting Stoping stops the exhaust particles and asks the game controller to check for
 * game over. Triggers flag parking and no-park areas, and hitting a DeadPoint ends the game.
 */
using DG.Tweening;
using UnityEngine;

public class CarController : MonoBehaviour
{
    public int CarId;

    public MeshRenderer meshRender;

    public float maxSpeed = 20.0f; //最大速度

    public float forwardSpeedDamping = 2.0f; //前行过弯时阻力

    public float turningSpeed = 10.0f; //转弯速度

    public float maxTurningSpeed = 10f; //最大转弯速

    public float sideSpeed = 2.0f; //旁滑速度

    public float maxSideSpeed = 2.0f; //最大旁滑速度

    public int earnScore = 10; //完成该车的收益

    public GameObject WheelTrails;//转弯时的车轮拖尾

    public ParticleSystem ForkParticle;//拖尾时的喷火粒子

    public AudioController audioController;

    [HideInInspector]
    public int rotateDir; //转弯方向
    bool _turning;
    public bool Turning
    {
        get
        {
            return _turning;
        }

        set
        {
            _turning = value;
            if (_turning)
            {
                // Each new turn restarts the easing: forward speed starts from maxSpeed, while
                // side and turning speed start from zero.
                maxSpeedTmp = maxSpeed;
                sideSpeedTmp = 0;
                turningSpeedTmp = 0;

                ForkParticle.Play();

                // rotateDir 1 pivots on the right mass center and -1 on the left; any other value,
                // including 0, pivots on the center.
                if (rotateDir == 1)
                {
                    _turningAxis = MassCenterRight;
                }
                else if (rotateDir == -1)
                {
                    _turningAxis = MassCenterLeft;
                }
                else
                {
                    _turningAxis = MassCenter;
                }
            }
            else
            {
                _turningAxis = MassCenter;
            }
        }
    }
    bool _stoping;
    public bool Stoping
    {
        get
        {
            return _stoping;
        }

        set
        {
            _stoping = value;
            // Only setting true has effects; setting false just clears the flag.
            if (_stoping)
            {
                ForkParticle.Stop();
                if (UnitZ.gameManager.gameController)
                {
                    UnitZ.gameManager.gameController.CheckGameOver();
                }
            }
        }
    }

   
    private Transform _turningAxis;
    public Transform MassCenter;
    public Transform MassCenterLeft;
    public Transform MassCenterRight;
    Transform RotateAxis;
    public Transform RotateAxisLeft;
    public Transform RotateAxisRight;
  
    public bool inParkingArea; //是否停进车位

    public bool inNoParkArea; //是否停进禁行车位

    public bool Moving = true;

    public float ShakeRange = 15.0f;

    private float maxSpeedTmp;
    private float sideSpeedTmp;
    private float turningSpeedTmp;

    Quaternion StopRotation;
    void Awake()
    {
        _turningAxis = MassCenter;
    }

    private void OnEnable()
    {
        if (UnitZ.dataManager)
        {
            // Overrides the inspector speed and reward with the stored entry for CarId on every
            // enable. With no data manager or no entry, the inspector values stay.
            CarInfo carInfo  = UnitZ.dataManager.GetCarInfoById(CarId);
            if (carInfo != null)
            {
                maxSpeed = carInfo.Speed;
                earnScore = carInfo.Reward;
            }
        }
    }

    void Shake()
    {
    }
    // Update is called once per frame
    void Update()
    {
        if (Moving)
        {
            transform.position += new Vector3(0, 0, maxSpeed) * Time.deltaTime;
            if (audioController && !Turning)
            {
                // AudioController ignores a repeat of the current index, so calling this every
                // frame starts the loop only once. While turning, the drift clip plays instead.
                audioController.PlayAudioByIndex(0, true);
            }
        }

        if (Turning)
        {
            // Lerp by a fraction of deltaTime eases toward the target. At deltaTime 0.02 and
            // damping 2, 20 becomes 20 - 20 × 0.04 = 19.2, so forward speed decays toward zero
            // without quite reaching it.
            maxSpeedTmp = Mathf.Lerp(maxSpeedTmp, 0, Time.deltaTime * forwardSpeedDamping);
            sideSpeedTmp = Mathf.Lerp(sideSpeedTmp, sideSpeed, Time.deltaTime);
            if (sideSpeedTmp > maxSideSpeed)
            {
                sideSpeedTmp = maxSideSpeed;
            }
            // While Moving is also true, this adds to the forward step above. The sideways part
            // takes rotateDir's sign.
            transform.position += new Vector3(sideSpeedTmp * rotateDir, 0, maxSpeedTmp) * Time.deltaTime;

            turningSpeedTmp = Mathf.Lerp(turningSpeedTmp, turningSpeed, Time.deltaTime);

            if (turningSpeedTmp > maxTurningSpeed)
                turningSpeedTmp = maxTurningSpeed;

            // Turns about world up through the chosen pivot by turningSpeedTmp × rotateDir degrees
            // per second.
            transform.RotateAround(_turningAxis.position, Vector3.up, Time.deltaTime * turningSpeedTmp * rotateDir);

            // Trails are switched on in every turning frame and are hidden again only through
            // SetWheelTrailVisible.
            WheelTrails.SetActive(true);

            if (audioController)
            {
                audioController.PlayAudioByIndex(2);
            }
        }
    }

    //设置车轮拖尾的可见性
    public void SetWheelTrailVisible(bool visible)
    {
        WheelTrails.SetActive(visible);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("DeadPoint"))
        {
            Debuger.Log("碰到结束物体");

            // Pushes the hit object's rigidbody away from the first contact point with force
            // 400000 within radius 10.
            collision.rigidbody.AddExplosionForce(400000, collision.contacts[0].point, 10f);

            if (audioController)
            {
                audioController.PlayAudioByIndex(1);
            }

            if (UnitZ.gameManager)
            {
                UnitZ.gameManager.GameOver();
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Both tags are checked on their own, and neither flag is cleared on exit in this class.
        if (other.gameObject.CompareTag("CorectParkPlace"))
        {
            Debuger.Log("停入车位");
            inParkingArea = true;
        }

        if (other.gameObject.CompareTag("NoPark"))
        {
            Debuger.Log("停入禁停车位");
            inNoParkArea = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("CorectParkPlace"))
        {
            Debuger.Log("错过停车位");
            // Leaving the correct place while still moving counts as driving past it. When Moving
            // is false, the exit is ignored.
            if (Moving)
            {
                if (UnitZ.gameManager != null && UnitZ.gameManager.gameController != null)
                {
                    UnitZ.gameManager.gameController.PassCorectParkPlace();
                }
            }

        }
    }
}
