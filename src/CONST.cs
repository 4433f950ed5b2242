using UnityEngine;

/// <summary>
/// Game constants. Bombs sit on one of four sides of a beam (index 0 unused), facing the beam.
/// </summary>
public class CONST {
	[System.Serializable]
	public class BombParameter {
		public int breakForce;
		public float explosionRadius;
		public float pushForce;
		
		public BombParameter(int breakForce, float explosionRadius, float pushForce){
			this.breakForce = breakForce;
			this.explosionRadius = explosionRadius;
			this.pushForce = pushForce;
		}
	}
	
	static public Vector3[] bombRotationPosition = new Vector3[] {Vector3.zero, new Vector3(0, 0, -1), new Vector3(-1, 0, 0), new Vector3(0, 0, 1), new Vector3(1, 0, 0)};
	static public float[] bombRotation = new float[] {0, 0, 90, 180, 270};
	
	static public float minBombDelay = 0.5f;
	static public float bombDelayStep = 0.3f;
	static public bool ENABLE_EXPLODE_FX = true;
	
	// By BOMB_TYPE. Any bomb cuts wood; red leaves concrete whole (and bends steel); blue leaves
	// steel whole; green and yellow cut every kind. Blue pushes medium, red far, green little,
	// yellow pulls.
	static public BombParameter[] BOMB_PARAMETERS = new BombParameter[] {
		new BombParameter(-1, 0, 0),
		new BombParameter((int)BEAM_TYPE.CONCRETE, 2, 300),
		new BombParameter((int)BEAM_TYPE.WOOD, 3, 600),
		new BombParameter((int)BEAM_TYPE.STEEL, 1.5f, 100),
		new BombParameter((int)BEAM_TYPE.STEEL, 2, -300)};
	
	static public float maxAcceleration = 200;
	// By BEAM_TYPE; the last is for triangles.
	static public float[] beamDensity = new float[] {0.6f, 2.4f, 7.8f, 10, 1};
	
	static public bool DISABLE_VERTICAL = false;
	static public bool DISABLE_TUTORIAL = false;
}
