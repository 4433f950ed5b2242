using UnityEngine;
using System.Collections;

/// <summary>
/// The level's behaviour in the scene: its prefabs per bomb type, its hint points and its number.
/// Awake empties the last level's lists and resets the zone counts before any zone starts; the
/// level's tutorial starts one frame later, when every object of the level has started.
/// </summary>
public class LevelGame : MonoBehaviour {
	
	public int levelNumber;
	// By BOMB_TYPE.
	public BombClass[] bombPrefabs;
	public GameObject[] bombFxPrefabs;
	public BombPositionClass[] bombPositionPrefabs;
	public TriangleClass trianglePrefab;
	public Vector3[] hintPoints;
	[System.NonSerializedAttribute]
	public bool isFailed = false;
	
	[System.NonSerializedAttribute]
	private static LevelGame _this;
	[System.NonSerializedAttribute]
	private static bool _isAeroBomb = false;
	
	public virtual void Awake () {
		_this = this;
		_isAeroBomb = false;
		ZoneClass.Reset();
		BombClass.RemoveAllBombs();
		BombPositionClass.RemoveAll();
		BeamClass.allBeams.Clear();
		TriangleClass.allTriangles.Clear();
	}
	
	public virtual void OnDestroy () {
		if (_this == this)
			_this = null;
	}
	
	public virtual IEnumerator Start () {
		yield return null;
		Tutorial.Reset(levelNumber);
	}
	
	public static BombClass GetBombPrefabs (BOMB_TYPE type) {
		return Instantiate(_this.bombPrefabs[(int)type]) as BombClass;
	}
	
	public static GameObject GetBombFxPrefabs (BOMB_TYPE type) {
		return Instantiate(_this.bombFxPrefabs[(int)type]) as GameObject;
	}
	
	public static BombPositionClass GetBombPositionPrefabs (BOMB_TYPE type) {
		return Instantiate(_this.bombPositionPrefabs[(int)type]) as BombPositionClass;
	}
	
	public static int GetLevelNumber () {
		return _this.levelNumber;
	}
	
	public static Vector3 GetHintPoint (int index) {
		return _this.hintPoints[index];
	}
	
	public static bool IsAeroBomb () {
		return _isAeroBomb;
	}
	
	/// <summary>
	/// Starts a run with the super bomb: one from the stock while there are any, else the purchase's
	/// answer says whether it is one.
	/// </summary>
	public virtual void StartAeroBomb (DM3D_ITEM item) {
		if (PlayerProgressDemolition.GetAerobombCount() > 0) {
			PlayerProgressDemolition.UseAerobomb();
			_isAeroBomb = true;
			return;
		}
		PlayerProgressDemolition.UseAerobomb(item, AeroBombCallback);
	}
	
	private void AeroBombCallback (bool result) {
		_isAeroBomb = result;
	}
	
	public virtual void EndLevel (bool failed) {
		BombClass.StopExplosion();
		isFailed = failed;
	}
}
