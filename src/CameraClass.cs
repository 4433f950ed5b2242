using UnityEngine;

/// <summary>
/// The main camera's behaviour. Its start view is where the scene puts it; MoveTo places it at
/// (horizontal angle, vertical angle, distance) around a point, looking at it.
/// </summary>
public class CameraClass : MonoBehaviour {
	
	public float shakeTime = 0.3f;
	public float shakeAmount = 0.05f;
	
	[System.NonSerializedAttribute]
	private static CameraClass _this;
	private Vector3 _startPosition;
	private Quaternion _startRotation;
	private Vector3 _position;
	private Transform _target;
	private Vector3 _targetOffset;
	private float _shake;
	
	public virtual void Awake () {
		_this = this;
		_startPosition = transform.position;
		_startRotation = transform.rotation;
	}
	
	public virtual void OnDestroy () {
		if (_this == this)
			_this = null;
	}
	
	public virtual void Start () {
		_target = null;
		transform.rotation = _startRotation;
		_position = transform.position = _startPosition;
	}
	
	public static void MoveToStartPosition () {
		if (!_this) return;
		_this.Start();
	}
	
	public static void MoveTo (Vector3 point, Vector3 angles) {
		if (!_this) return;
		Quaternion rotation = Quaternion.Euler(angles.y, angles.x, 0);
		_this.transform.rotation = rotation;
		_this._position = _this.transform.position = point - rotation * Vector3.forward * angles.z;
	}
	
	/// <summary>
	/// Follows the target, keeping the camera's offset from it; null stops following.
	/// </summary>
	public static void SetTarget (Transform target) {
		if (!_this) return;
		_this._target = target;
		if (target)
			_this._targetOffset = _this._position - target.position;
	}
	
	public static void Shake () {
		if (!_this) return;
		_this._shake = _this.shakeTime;
	}
	
	public virtual void LateUpdate () {
		if (_target)
			_position = _target.position + _targetOffset;
		transform.position = _position;
		if (_shake > 0) {
			_shake -= Time.deltaTime;
			transform.position += new Vector3(Random.value - 0.5f, Random.value - 0.5f, Random.value - 0.5f) * shakeAmount;
		}
	}
}
