/*
 * Markers that show where a bomb can sit on a beam. They are kept in a static list that has the
 * same duplicate guard as the bombs, and they are placed with the same offset and rotation tables.
 */
using UnityEngine;

[System.Serializable]
public class BombPositionClass : MonoBehaviour
{
	public static float WIDTH=0.08f;
	public static UnityScript.Lang.Array allBombPositions=new UnityScript.Lang.Array();
	private 	bool 	_isAdded;
	
	public virtual void  Start (){
		Add(this);
	}
	
	static private void Add(BombPositionClass bombPosition)
   	{
		// Start and Create both call Add, so the flag keeps each marker listed once.
		if(bombPosition._isAdded)return;
		allBombPositions.Add(bombPosition);
		bombPosition._isAdded=true;
   	}
	
	static public BombPositionClass Create(float position, int rotation, BOMB_TYPE type, BeamClass parentBeam)
	{
		// Only rotation indices 1 to 4 make a marker; any other value returns null.
		if(rotation<1 || rotation>4)return null;
		BombPositionClass obj=LevelGame.GetBombPositionPrefabs(type);
		obj.name="bomb_position_"+allBombPositions.length.ToString("00");
		obj.transform.parent=parentBeam.transform;
		obj.transform.localPosition=new Vector3(0,position,0);
		// The offset from the beam axis is half of the beam width plus the marker width, as it is
		// for bombs.
		obj.transform.localPosition+=CONST.bombRotationPosition[rotation]*(parentBeam.width+WIDTH)*0.5f;
		Quaternion localRotation=obj.transform.localRotation;
		localRotation.eulerAngles=new Vector3(0,CONST.bombRotation[rotation],0);
		obj.transform.localRotation=localRotation;
		if(obj)Add(obj);
		return obj;
	}
	
	public virtual void Remove()
	{
		for(int i=0;i<allBombPositions.length;i++)
			if(allBombPositions[i]==(object)this){allBombPositions.RemoveAt(i);break;}
		Destroy(this.gameObject);
	}

	static public void RemoveAll()
	{
		foreach(BombPositionClass bp in allBombPositions)
		{
			if(bp)
			{
			Destroy(bp.gameObject);
			}
		}
		allBombPositions.Clear();
	}
}
