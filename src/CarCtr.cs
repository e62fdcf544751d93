/*
 * Drives a car forward along z and, when a turn is requested, bends its path sideways and rotates
 * it around a pivot chosen by TurningDir. The Turning and Stoping properties have side effects on
 * set, so they must be assigned rather than the backing fields. Stopping tilts the car on z and
 * tweens it back with an overshoot to look like a shake.
 */
using UnityEngine;
using DG.Tweening;

public class CarCtr : MonoBehaviour {
	private bool _turning = false;//是否拐弯
	private bool _stoping = false;//是否停止
	public float maxSpeed = 20;
	public float forwardSpeedDamping = 2;
	public float turningSpeed = 10;
	public float maxTurningSpeed = 10;
	public float sideSpeed = 2;
	public float maxSideSpeed=2;
	public bool Moving = true;
	public int TurningDir = -1;     //默认向左拐弯,右拐弯1，左拐弯-1
	public float ShakeRange=45;

	public Transform MassCenter; //直线行驶中心
	public Transform MassCenterLeft;//左拐弯中心
	public Transform MassCenterRight;//右拐弯中心

	private Transform _turningAxis;

	private Transform RotateAxis;	//停止后旋转中心
	public Transform RotateAxisLeft;
	public Transform RotateAxisRight;

	private float maxSpeedTmp=0;
	private float sideSpeedTmp=0;
	private float turningSpeedTmp = 0;

	private Quaternion StopRotation;
	/// <summary>
	/// Setting true restarts the turn from full forward speed and zero side and turning speed, so
	/// each turn ramps up fresh.
	/// </summary>
	public bool Turning {
		get {
			return _turning;
		}

		set {
			_turning = value;
			if (_turning) {
				maxSpeedTmp = maxSpeed;
				sideSpeedTmp = 0;
				turningSpeedTmp = 0;
	
				// TurningDir 1 picks the right pivot, -1 the left; any other value falls back to
				// the straight-line center.
				if (TurningDir == 1) {
					_turningAxis = MassCenterRight;
				}else if (TurningDir == -1){
					_turningAxis = MassCenterLeft;
				}else{
					_turningAxis = MassCenter;
				}
	
			} else {
				_turningAxis = MassCenter;
			}
		}
	}

	public bool Stoping {
		get {
			return _stoping;
		}

		set {
			_stoping = value;
			// Captures the current rotation, snaps z tilt to ShakeRange, then Shake tweens z back
			// to zero.
			if (_stoping) {
				StopRotation = transform.rotation;
				transform.localRotation = Quaternion.Euler(StopRotation.eulerAngles.x, StopRotation.eulerAngles.y, ShakeRange);

				if (TurningDir == 1) {
					RotateAxis = RotateAxisRight;
				} else if (TurningDir == -1) {
					RotateAxis = RotateAxisLeft;
				}

				Shake ();
			}
		}
	}

	void Awake(){
		_turningAxis = MassCenter;
	}

	void Update () {
		if (Moving) {
			// This base forward motion runs whether or not the car is turning, so a turn adds to
			// it.
			transform.position += new Vector3(0, 0, maxSpeed) * Time.deltaTime;
		}
		if (Turning) {
			// Forward turn speed decays toward zero at forwardSpeedDamping per second, while side
			// and turning speeds rise toward their targets and are capped.
			maxSpeedTmp = Mathf.Lerp(maxSpeedTmp, 0, Time.deltaTime * forwardSpeedDamping);

			sideSpeedTmp = Mathf.Lerp(sideSpeedTmp, sideSpeed, Time.deltaTime);
			if (sideSpeedTmp > maxSideSpeed) {
				sideSpeedTmp = maxSideSpeed;
			}

			transform.position += new Vector3 (sideSpeedTmp * TurningDir, 0, maxSpeedTmp) * Time.deltaTime;

			turningSpeedTmp = Mathf.Lerp (turningSpeedTmp, turningSpeed, Time.deltaTime);
			if (turningSpeedTmp > maxTurningSpeed) {
				turningSpeedTmp = maxTurningSpeed;
			}

			// Degrees per second equal turningSpeedTmp, signed by TurningDir, about world up
			// through the chosen pivot.
			transform.RotateAround (_turningAxis.position, Vector3.up, Time.deltaTime * turningSpeedTmp * TurningDir);
		}
	}

	private void Shake(){
		// Half-second rotation back to zero z tilt; OutBack overshoots before settling.
		transform.DORotate(new Vector3 (StopRotation.eulerAngles.x, StopRotation.eulerAngles.y, 0), 0.5f).SetEase (Ease.OutBack);
	
	}
}
