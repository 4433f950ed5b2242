/*
 * Bombs attached to beams register in a shared static list and per-type counters, and their
 * position in that list decides when each one goes off. StartExplosion sets a shared flag, gives
 * every bomb a staggered delay and spawns its effect and sound in a disabled state. Each bomb's
 * Update then counts its delay down and calls Explode. Explode cuts or bends the parent beam and
 * pushes nearby bodies. RestoreAllBomb puts the bombs back on their beams by stored index so the
 * level can be replayed.
 */
using UnityEngine;

[System.Serializable]
public class BombClass : MonoBehaviour
{
	public BOMB_TYPE type=BOMB_TYPE.DEFAULT;
	public float delay=0.5f;
	public float position;
	public int rotation;
	private int _beamIndex;
	public static float WIDTH=0.08f;
	public static UnityScript.Lang.Array allBombs=new UnityScript.Lang.Array();
	/// <summary>
	/// Counts per bomb type, indexed by the enum value minus one, so there are four slots.
	/// </summary>
	private static int[] _bombCount=new int[4];
	private float 	_delay;
	private bool 	_isAdded;
	/// <summary>
	/// Shared by every bomb: StartExplosion sets it, while StopExplosion, RemoveAllBombs and
	/// RestoreAllBomb clear it.
	/// </summary>
	private static bool _isStartedExplosion=false;
	private bool _startedCountdown=false;
	private GameObject fx;
	private Sound 	sound;
	public BoomClass boom;
	
	public virtual void  Start (){
		AddBomb(this);
	}

	public virtual void  Update (){
		if(_isStartedExplosion)
		{
			// The countdown is seeded from delay on the first frame after the flag is set;
			// RestoreAllBomb clears _startedCountdown so the next run seeds it again.
			if(!_startedCountdown)
			{
				_startedCountdown=true;
				_delay=delay;
			}
			_delay-=Time.deltaTime;
			// Explode deactivates the game object, which stops Update, so a bomb explodes once per
			// run.
			if(_delay<=0)Explode();
		}
	}
	
	public static int GetCountByType(BOMB_TYPE type)
	{
		return _bombCount[(int)type-1];
	}
	
	static private void AddBomb(BombClass bomb)
   	{
		// Both CreateBomb and Start call this, so the flag stops a bomb from being listed and
		// counted twice.
		if(bomb._isAdded)return;
		allBombs.Add(bomb);
		bomb._isAdded=true;
		_bombCount[(int)bomb.type-1]++;
   	}
	
	static public BombClass CreateBomb(BeamClass parentBeam)
	{
		BOMB_TYPE type=parentBeam.bombType;
		float position=parentBeam.bombPosition;
		int rotation=parentBeam.bombRotation;
		
		if(type==BOMB_TYPE.DEFAULT)return null;
		BombClass obj=LevelGame.GetBombPrefabs(type);
		obj.name="bomb_"+allBombs.length.ToString("00");
		// With three bombs already listed this gives 1.3, though StartExplosion later overwrites
		// delay.
		obj.delay=1+allBombs.length*0.1f;
		obj._beamIndex=parentBeam.index;
		obj.SetTransform(parentBeam);
		if(obj)AddBomb(obj);
		return obj;
	}

	/// <summary>
	/// Returns the 1-based place in allBombs, or 0 when the bomb is not listed.
	/// </summary>
	public virtual int GetOrder()
	{
		for(int i=0;i<allBombs.length;i++)
		{
			if(allBombs[i]==(object)this)return i+1;
		}
		return 0;
	}
	
	/// <summary>
	/// Expects this bomb to be listed and newOrder to be from 1 to the list length. Moving from
	/// order 4 to order 2 in A B C D shifts B and C up one slot and gives A D B C.
	/// </summary>
	public virtual void SetOrder(int newOrder)
	{
		int currentOrder=this.GetOrder();
		if(currentOrder==newOrder)return;
		
		object movedBomb=allBombs[currentOrder-1];
		int i;
		if(currentOrder>newOrder)
		for(i=currentOrder-1;i>newOrder-1;i--)
			allBombs[i]=allBombs[i-1];
		else
		for(i=currentOrder-1;i<newOrder-1;i++)
			allBombs[i]=allBombs[i+1];
		allBombs[newOrder-1]=movedBomb;
	}
	
	public virtual void SetTransform(BeamClass parentBeam)
	{
		SetTransform(parentBeam,true);
	}

	public virtual void SetTransform(BeamClass parentBeam, bool force)
	{
		position=parentBeam.bombPosition;
		rotation=parentBeam.bombRotation;
		transform.parent=parentBeam.transform;
		transform.localPosition=new Vector3(0,position,0);
		// Pushes the bomb out from the beam's axis by half of the beam width plus the bomb width,
		// in the direction picked by the rotation index.
		transform.localPosition+=CONST.bombRotationPosition[rotation]*(parentBeam.width+WIDTH)*0.5f;
		Quaternion localRotation=transform.localRotation;
		localRotation.eulerAngles=new Vector3(0,CONST.bombRotation[rotation],0);
		transform.localRotation=localRotation;
	}
	
	public virtual void RemoveBomb()
	{
		for(int i=0;i<allBombs.length;i++)
			if(allBombs[i]==(object)this){allBombs.RemoveAt(i);break;}
		// Frees the slot in the per-type count that AddBomb took.
		_bombCount[(int)type-1]--;
		Destroy(this.gameObject);
	}

	static public void RemoveAllBombs()
	{
		foreach(BombClass b in allBombs)
		{
			if(b)
			{
			Destroy(b.gameObject);
			}
		}
		allBombs.Clear();
		_isStartedExplosion=false;
		_bombCount[0]=_bombCount[1]=_bombCount[2]=_bombCount[3]=0;
	}
	
	static public void StartExplosion()
	{
		_isStartedExplosion=true;
		// The delay grows by a fixed step with list position, so list order is the explosion
		// order.
		for(int i=0;i<allBombs.length;i++)
		{
		(allBombs[i] as BombClass).delay=CONST.minBombDelay+CONST.bombDelayStep*i;
		if (CONST.ENABLE_EXPLODE_FX)
		{
		Destroy((allBombs[i] as BombClass).fx);
		(allBombs[i] as BombClass).fx=LevelGame.GetBombFxPrefabs((allBombs[i] as BombClass).type);
		(allBombs[i] as BombClass).fx.particleEmitter.enabled=false;
		(allBombs[i] as BombClass).fx.transform.position = (allBombs[i] as BombClass).transform.position;
		}
		(allBombs[i] as BombClass).sound=Sound.Explode((allBombs[i] as BombClass).transform.position, (allBombs[i] as BombClass).type);
		// The sound is created now but kept inactive until Explode switches it on.
		if((allBombs[i] as BombClass).sound)(allBombs[i] as BombClass).sound.gameObject.active=false;
		}
	}
	
	static public void StopExplosion()
	{
		_isStartedExplosion=false;
	}

	static public bool CanCutBeam(BOMB_TYPE bombType, BEAM_TYPE beamType)
	{
		// A beam can be cut only when its enum value does not exceed the bomb's breakForce.
		if((int)beamType>CONST.BOMB_PARAMETERS[(int)bombType].breakForce)return false;
		return true;
	}

	private static bool CanBendBeam(BOMB_TYPE bombType, BEAM_TYPE beamType)
	{
		return bombType==BOMB_TYPE.DOUBLE && beamType==BEAM_TYPE.STEEL;
	}
	
	private void ApplyExplosion(Rigidbody rigidbody)
	{
		this.ApplyExplosion(rigidbody,false);
	}

	private void ApplyExplosion(Rigidbody rigidbody, bool isPartOfCut)
	{
		if(!rigidbody)return;
		Vector3 point=transform.position;
		Vector3 v=rigidbody.ClosestPointOnBounds(point);
		float 	distance=(v-point).magnitude;
		// The body is woken before the radius check, so bodies out of range are woken too.
		rigidbody.WakeUp();
		if(distance>CONST.BOMB_PARAMETERS[(int)type].explosionRadius)return;
		// Force falls off linearly with distance: a pushForce of 10, a radius of 2 and a distance
		// of 0.5 give 10*(1.5/2)=7.5, then the clamp limits the acceleration to maxAcceleration.
		float force=CONST.BOMB_PARAMETERS[(int)type].pushForce*(CONST.BOMB_PARAMETERS[(int)type].explosionRadius-distance)/CONST.BOMB_PARAMETERS[(int)type].explosionRadius;
		force=Mathf.Clamp(force,-CONST.maxAcceleration*rigidbody.mass,CONST.maxAcceleration*rigidbody.mass);
		Vector3 normal=Vector3.zero;
		// The two cut pieces are pushed along the bomb's forward axis; other bodies are pushed
		// straight away from the bomb at their nearest point.
		if(isPartOfCut)normal=transform.forward*force;
		else normal=(v-point).normalized*force;
		rigidbody.AddForceAtPosition(normal,v);
	}

	virtual public void Explode()
	{
		BeamClass parentBeam=null;
		// The parent beam is read before the bomb is detached from it.
		if(transform.parent)parentBeam=transform.parent.GetComponent<BeamClass>();
		gameObject.SetActiveRecursively(false);
		transform.parent=null;
		
		if (fx)
		{
		fx.particleEmitter.enabled=true;
		CameraClass.Shake();
		iPhoneUtils.Vibrate();
		}
		if (sound) sound.gameObject.active=true;
		
		bool parentBeamIsCut=false;
		BeamClass[] cutedBeams=null;
		if(parentBeam && CanCutBeam(this.type,parentBeam.type))
		{
			// Cut returns the two pieces, which are compared below to choose the push direction.
			cutedBeams=parentBeam.Cut(parentBeam.bombPosition,true);
			parentBeamIsCut=true;
		}
			
		BeamClass bendedBeam=null;
		if(parentBeam && CanBendBeam(this.type,parentBeam.type))
		bendedBeam=parentBeam.Bend(this.position,this.rotation);
				
		foreach(BeamClass beam in BeamClass.allBeams)
		{
			bool partOfCut=parentBeamIsCut && (beam==cutedBeams[0] || beam==cutedBeams[1]);
			this.ApplyExplosion(beam.rigidbody, partOfCut);
			// Child transforms of a beam are pushed as bolt heads, except on the bent beam;
			// children without a rigidbody are skipped by ApplyExplosion.
			if(beam!=bendedBeam)
			{
				foreach(Transform boltHead in beam.transform)
				{
					this.ApplyExplosion(boltHead.rigidbody);
				}
			}
		}
		foreach(TriangleClass triangle in TriangleClass.allTriangles)
		{
			this.ApplyExplosion(triangle.rigidbody);
		}
	}

	static public void RestoreAllBomb()
	{
		foreach(BombClass bomb in allBombs)
		{
			// _beamIndex points into BeamClass.allBeams, so that list must keep the order it had
			// when the bomb was created.
			var beam=(BeamClass)BeamClass.allBeams[bomb._beamIndex];
			beam.bombPosition=bomb.position;
			beam.bombRotation=bomb.rotation;
			beam.bombType=bomb.type;
			bomb.SetTransform(beam,false);
			bomb.gameObject.SetActiveRecursively(true);
			bomb.enabled=true;
			bomb._startedCountdown=false;
			// The bomb's saved placement is copied back to the beam, and the bomb is reactivated
			// and linked to it again.
			beam.bomb=bomb;
		}
		_isStartedExplosion=false;
	}

	static public bool IsUnexplodedBombs()
	{
		foreach(BombClass b in allBombs)
		{
			// An exploded bomb is inactive, so any active bomb means one has not gone off yet.
			if(b.gameObject.active)return true;
		}
		return false;
	}
}
