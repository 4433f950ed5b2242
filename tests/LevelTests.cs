/*
 * Drives bombs, beams, markers, triangles and zones through the level code inside the test engine.
 * Each test builds its scene with the GameTest helpers and moves time on with Engine.Frame and
 * Engine.RunFor. Beams and loose bodies add themselves to their lists only at the next frame, so
 * every test runs a frame before placing bombs or reading those lists. Bombs are described on
 * their beam and made by BombClass.CreateBomb. StartExplosion then sets them off in their order,
 * and the tests read the pieces, forces, sounds, effects and camera that result.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Writes type, place along the beam and side into the beam's bomb fields, which CreateBomb
	/// then reads; the side goes in bombRotation.
	/// </summary>
	static BombClass Bomb (BeamClass beam, BOMB_TYPE type, float position, int side)
	{
		beam.bombType = type;
		beam.bombPosition = position;
		beam.bombRotation = side;
		return BombClass.CreateBomb(beam);
	}

	/// <summary>
	/// Length is the collider's y size because the helper beams lie along y; the argument is object
	/// because allBeams entries come back untyped.
	/// </summary>
	static float Length (object beam)
	{
		return (((BeamClass)beam).collider as BoxCollider).size.y;
	}

	[Fact]
	public void J7_BombsCutBendAndPushInTheirOrder ()
	{
		Level(20);
		BeamClass wood = Beam(BEAM_TYPE.WOOD, Vector3.zero);
		BeamClass steel = Beam(BEAM_TYPE.STEEL, new Vector3(5, 0, 0));
		Rigidbody body = Body(new Vector3(0, 0.5f, -0.69f), 10);
		// The beams and the body add themselves to their lists here, before any bomb refers to
		// them.
		Engine.Frame();
		BombClass first = Bomb(wood, BOMB_TYPE.NORMAL, 0.5f, 1);
		BombClass second = Bomb(steel, BOMB_TYPE.DOUBLE, 0, 2);
		// The second bomb made gets the name bomb_01.
		Assert.Equal("bomb_01", second.name);
		Assert.Equal(1, BombClass.GetCountByType(BOMB_TYPE.DOUBLE));
		// Side 1 puts the bomb 0.09 toward -z from the beam axis, and position 0.5 lifts it 0.5
		// along y: (0, 0.5, -0.09).
		Assert.Equal(new Vector3(0, 0.5f, -0.09f), first.transform.position);

		BombClass.StartExplosion();
		// After 0.6 s only the first bomb in order has gone off; the second is still active.
		Engine.RunFor(0.6f);
		Assert.False(first.gameObject.active);
		Assert.True(second.gameObject.active);
		Assert.True(Object.FindObjectOfType(typeof(Sound)));
		Assert.True(((ParticleEmitter)Object.FindObjectOfType(typeof(ParticleEmitter))).enabled);
		Assert.False(wood.gameObject.active);
		// The wood beam, two long from y -1 to 1, is cut at 0.5 into pieces 1.5 and 0.5 long,
		// added after the two original entries.
		Assert.Equal(4, BeamClass.allBeams.length);
		Assert.Equal(1.5f, Length(BeamClass.allBeams[2]), 4);
		Assert.Equal(0.5f, Length(BeamClass.allBeams[3]), 4);
		var upper = (BeamClass)BeamClass.allBeams[3];
		// The upper piece spans y 0.5 to 1, so its centre is 0.75.
		Assert.Equal(new Vector3(0, 0.75f, 0), upper.transform.position);
		// Of the two bolt heads at y ±0.9, only the one above the cut falls within the upper
		// piece, which keeps a single child.
		Assert.Single(upper.transform);
		// The bomb sits on the -z side, so its push on the piece points toward +z.
		Assert.True(upper.rigidbody.forces[0].Key.z > 0);
		// A body half a unit away takes three quarters of the blue bomb's push, away from it.
		Assert.Equal(new Vector3(0, 0, -225), body.forces[0].Key);

		Engine.RunFor(0.4f);
		// By 1.0 s in all, the DOUBLE bomb has gone off too and none is left waiting.
		Assert.False(BombClass.IsUnexplodedBombs());
		Assert.False(steel.gameObject.active);
		var bent = (BeamClass)BeamClass.allBeams[4];
		Assert.Equal(5, BeamClass.allBeams.length);
		// The steel beam is not cut but replaced by one bent piece, added as the fifth entry, with
		// the original mass of 2.
		Assert.Equal(2, bent.rigidbody.mass, 4);
		// Bent away from the bomb on the -x side: the middle stays, the ends come toward the bomb.
		Assert.True(bent.transform.position.x < 5 && bent.transform.GetChild(1).position.x < 5);
		// The bent piece and its second child meet at 60 degrees, checked to two decimals.
		Assert.Equal(60, Quaternion.Angle(bent.transform.rotation, bent.transform.GetChild(1).rotation), 2);
		// The bent piece's first child takes none of the push.
		Assert.Empty(bent.transform.GetChild(0).rigidbody.forces);
		// The explosion has moved the camera off the (0, 1, -5) start that Level gives it.
		Assert.True(Camera.main.transform.position != new Vector3(0, 1, -5));
		Engine.RunFor(1);
		// One more second and every explosion sound has gone.
		Assert.Empty(Object.FindObjectsOfType(typeof(Sound)));
	}

	[Fact]
	public void EachBombCutsOrBendsTheBeamKindsTheTutorialSays ()
	{
		Assert.True(BombClass.CanCutBeam(BOMB_TYPE.STRONG, BEAM_TYPE.STEEL));
		Assert.False(BombClass.CanCutBeam(BOMB_TYPE.VACUUM, BEAM_TYPE.INDESTRUCTIBLE));

		Level(20);
		BeamClass concrete = Beam(BEAM_TYPE.CONCRETE, Vector3.zero);
		BeamClass steel = Beam(BEAM_TYPE.STEEL, new Vector3(5, 0, 0));
		Engine.Frame();
		Bomb(concrete, BOMB_TYPE.DOUBLE, 0, 1);
		Bomb(steel, BOMB_TYPE.NORMAL, 0, 1);
		BombClass.StartExplosion();
		Engine.RunFor(1.5f);
		// A DOUBLE bomb on concrete and a NORMAL one on steel neither cut nor bend their beam, so
		// the list keeps its two entries.
		Assert.True(concrete.gameObject.active && steel.gameObject.active);
		Assert.Equal(2, BeamClass.allBeams.length);
	}

	[Fact]
	public void PushFallsOffWithDistanceIsCappedByMassAndVacuumPulls ()
	{
		Level(20);
		BeamClass left = Beam(BEAM_TYPE.INDESTRUCTIBLE, Vector3.zero);
		BeamClass right = Beam(BEAM_TYPE.INDESTRUCTIBLE, new Vector3(20, 0, 0));
		Rigidbody light = Body(new Vector3(0, 0, 0.69f), 0.1f);
		Rigidbody far = Body(new Vector3(0, 0, -5), 10);
		Rigidbody pulled = Body(new Vector3(20, 0, -0.69f), 10);
		far.Sleep();
		Engine.Frame();
		Bomb(left, BOMB_TYPE.NORMAL, 0, 1);
		Bomb(right, BOMB_TYPE.VACUUM, 0, 1);
		// The bolt heads carry rigidbodies; removing them keeps them from taking any push, so the
		// loose bodies' forces can be read alone.
		foreach (BeamClass beam in new[] { left, right })
			foreach (Transform bolt in beam.transform) if (bolt.rigidbody) Object.Destroy(bolt.gameObject);
		BombClass.StartExplosion();
		Engine.RunFor(1.5f);

		// The 0.1-mass body near the blue bomb gets only 20 along +z, far below the 225 a mass-10
		// body takes at the same distance, because the push is capped by mass.
		Assert.Equal(new Vector3(0, 0, 20), light.forces[0].Key);
		// The sleeping body five units off gets no force, yet it is woken.
		Assert.Empty(far.forces);
		Assert.False(far.IsSleeping());
		// The vacuum bomb sits at z -0.09, so a pull on the body at -0.69 points toward +z, with
		// the same 225 a push has at that distance.
		Assert.Equal(new Vector3(0, 0, 225), pulled.forces[0].Key);
	}

	[Fact]
	public void OrderRemovalAndRestoreOfBombs ()
	{
		Level(20);
		BeamClass[] beams = { Beam(BEAM_TYPE.WOOD, Vector3.zero), Beam(BEAM_TYPE.WOOD, new Vector3(5, 0, 0)), Beam(BEAM_TYPE.WOOD, new Vector3(10, 0, 0)) };
		Engine.Frame();
		BombClass a = Bomb(beams[0], BOMB_TYPE.NORMAL, 0.2f, 3), b = Bomb(beams[1], BOMB_TYPE.NORMAL, 0, 1), c = Bomb(beams[2], BOMB_TYPE.VACUUM, 0, 1);
		// Orders count from 1: moving c to 1 gives c, a, b; moving it to 3 gives a, b, c, which
		// leaves a at 1.
		c.SetOrder(1);
		Assert.Equal(new object[] { c, a, b }, new[] { BombClass.allBombs[0], BombClass.allBombs[1], BombClass.allBombs[2] });
		c.SetOrder(3);
		Assert.Equal(3, c.GetOrder());
		Assert.Equal(1, a.GetOrder());

		// Removing b lowers the NORMAL count, zeroes its order and destroys it, so Unity's bool
		// test on it is false.
		b.RemoveBomb();
		Assert.Equal(1, BombClass.GetCountByType(BOMB_TYPE.NORMAL));
		Assert.Equal(0, b.GetOrder());
		Assert.False(b);

		BombClass.StartExplosion();
		Engine.RunFor(2);
		Assert.False(BombClass.IsUnexplodedBombs());
		beams[0].bombType = BOMB_TYPE.DEFAULT;
		// Restoring puts the bomb back under its beam and writes its type back into the beam, even
		// after the beam's type was cleared.
		BombClass.RestoreAllBomb();
		Assert.True(BombClass.IsUnexplodedBombs());
		Assert.Same(beams[0].transform, a.transform.parent);
		// Side 3 is +z, so a bomb at 0.2 sits at local (0, 0.2, 0.09).
		Assert.Equal(new Vector3(0, 0.2f, 0.09f), a.transform.localPosition);
		Assert.Equal(BOMB_TYPE.NORMAL, beams[0].bombType);
		Assert.Same(a, beams[0].bomb);
		// A second run makes a new effect for each bomb in place of the last run's.
		BombClass.StartExplosion();
		// With b removed, bombs a and c remain, each given one new effect.
		Assert.Equal(2, Object.FindObjectsOfType(typeof(ParticleEmitter)).Length);

		BombClass.RemoveAllBombs();
		Assert.Equal(0, BombClass.allBombs.length);
		Assert.Equal(0, BombClass.GetCountByType(BOMB_TYPE.VACUUM));
		Assert.False(a);
	}

	[Fact]
	public void J8_MarkersArePlacedOnSidesOneToFourListedAndRemoved ()
	{
		Level(20);
		BeamClass beam = Beam(BEAM_TYPE.WOOD, Vector3.zero);
		// Sides 0 and 5 make no marker; only 1 to 4 are taken.
		Assert.Null(BombPositionClass.Create(0, 0, BOMB_TYPE.NORMAL, beam));
		Assert.Null(BombPositionClass.Create(0, 5, BOMB_TYPE.NORMAL, beam));
		BombPositionClass first = BombPositionClass.Create(0.3f, 2, BOMB_TYPE.NORMAL, beam);
		BombPositionClass second = BombPositionClass.Create(-0.3f, 4, BOMB_TYPE.DOUBLE, beam);
		Engine.Frame();
		Assert.Equal("bomb_position_01", second.name);
		// Side 2 is -x: a marker at 0.3 sits at (-0.09, 0.3, 0), turned 90 degrees about y.
		Assert.Equal(new Vector3(-0.09f, 0.3f, 0), first.transform.position);
		Assert.Equal(90, first.transform.localRotation.eulerAngles.y, 3);
		Assert.Equal(2, BombPositionClass.allBombPositions.length);

		first.Remove();
		// Removing the first marker shifts the second to the head of the list.
		Assert.Same(second, BombPositionClass.allBombPositions[0]);
		BombPositionClass.RemoveAll();
		Assert.Equal(0, BombPositionClass.allBombPositions.length);
		Assert.False(second);
	}

	[Fact]
	public void J10_TrianglesArePlacedWeighedFrozenAndUnfrozen ()
	{
		Level(20);
		var parent = new GameObject("pieces");
		TriangleClass t = TriangleClass.Create(new TriangleParameter { position = new Vector3(1, 2, 3), rotation = new Vector3(0, 90, 0), width = 2 }, parent.transform);
		Engine.Frame();
		Assert.Same(parent.transform, t.transform.parent);
		Assert.Equal(new Vector3(1, 2, 3), t.transform.position);
		Assert.Equal(90, t.transform.rotation.eulerAngles.y, 3);
		// A width of 2 gives scale (2, 2, 2) and mass 4.
		Assert.Equal(new Vector3(2, 2, 2), t.transform.localScale);
		Assert.Equal(4, t.rigidbody.mass, 4);
		Assert.Same(t, TriangleClass.allTriangles[0]);

		TriangleClass.FreezeAll();
		Assert.True(t.rigidbody.isKinematic);
		// While frozen the triangles do not count as sleeping; after unfreezing they do.
		Assert.False(TriangleClass.IsAllSleeping());
		TriangleClass.UnfreezeAll();
		Assert.False(t.rigidbody.isKinematic);
		Assert.True(TriangleClass.IsAllSleeping());
		t.Remove();
		Assert.Equal(0, TriangleClass.allTriangles.length);
		Assert.False(t);
	}

	static ZoneClass Zone (ZONE_TYPE type, bool withFx, AnimObjectEditorClass shared)
	{
		// Builds a zone of the given type with an optional disabled effect, a shared linked object
		// or null, a circle renderer and one house object that a hit acts on.
		var zone = Make<ZoneClass>(type + " zone");
		zone.type = type;
		if (withFx)
		{
			zone.fx = zone.gameObject.AddComponent<ParticleEmitter>();
			zone.fx.enabled = false;
		}
		zone.animObject = shared;
		zone.circleRenderer = zone.gameObject.AddComponent<Renderer>();
		zone.objectsToDestroy = new UnityScript.Lang.Array(Make<Renderer>("house").gameObject);
		return zone;
	}

	static Collider Debris ()
	{
		// The debris carries a renderer so the red tint of a failed level can be read off it.
		var debris = Make<BoxCollider>("debris");
		debris.gameObject.AddComponent<Renderer>();
		return debris;
	}

	[Fact]
	public void J9_ZonesCountHitsFadeOrGoAndRedFailsTheLevel ()
	{
		LevelGame level = Level(20);
		ZoneClass green = Zone(ZONE_TYPE.GREEN, false, null), gold = Zone(ZONE_TYPE.GOLD, true, null), red = Zone(ZONE_TYPE.RED, false, null);
		var house = (GameObject)green.objectsToDestroy[0];
		BeamClass beam = Beam(BEAM_TYPE.WOOD, new Vector3(-5, 0, 0));
		Engine.Frame();
		// Red and gold zones are counted as present once a frame has run.
		Assert.Equal(1, ZoneClass.GetActivatedCount().redCount);
		Assert.Equal(1, ZoneClass.GetActivatedCount().goldCount);

		Collider debris = Debris();
		green.OnTriggerEnter(debris);
		// A second hit by the same debris is not counted again.
		green.OnTriggerEnter(debris);
		Assert.Equal(1, ZoneClass.GetActivatedCount().greenActivatedCount);
		Engine.RunFor(0.5f);
		// After 0.5 s the house is at alpha 0.5 with a transparent shader and the circle at 0.25;
		// by 1.1 s both are destroyed.
		Assert.Equal(0.5f, house.renderer.material.color.a, 2);
		Assert.Equal("Transparent/Diffuse", house.renderer.material.shader.name);
		Assert.Equal(0.25f, green.circleRenderer.material.color.a, 2);
		Engine.RunFor(0.6f);
		Assert.False(green);
		Assert.False(house);

		gold.OnTriggerEnter(debris);
		Assert.Equal(1, ZoneClass.GetActivatedCount().goldActivatedCount);
		// A gold hit turns on its effect and sound and destroys the zone at once.
		Assert.True(gold.fx.enabled);
		Assert.True(gold.sound.gameObject.active);
		Assert.False(gold);

		// The red zone fails the level and stops the explosion.
		Bomb(beam, BOMB_TYPE.NORMAL, 0, 1);
		BombClass.StartExplosion();
		Engine.Frame();
		red.OnTriggerEnter(debris);
		Assert.True(level.isFailed);
		// Both the debris and the red zone's object are tinted red.
		Assert.Equal(Color.red, debris.renderer.material.color);
		Assert.Equal(Color.red, ((GameObject)red.objectsToDestroy[0]).renderer.material.color);
		Assert.Equal("AcivatedStruct: red = 1, green = 1/1, gold = 1/1.", ZoneClass.GetActivatedCount().ToString());
		debris.transform.position = new Vector3(3, 0, 0);
		Engine.RunFor(2);
		// With the explosion stopped, the camera follows the debris to x 3 and keeps its start y
		// and z, and the bomb stays unexploded.
		Assert.Equal(new Vector3(3, 1, -5), Camera.main.transform.position);
		Assert.True(BombClass.IsUnexplodedBombs());
	}

	[Fact]
	public void ZonesCountNothingDuringAnAerobombRun ()
	{
		LevelGame level = Level(20);
		ZoneClass green = Zone(ZONE_TYPE.GREEN, false, null);
		Engine.Frame();
		level.StartAeroBomb(DM3D_ITEM.AEROBOMB);
		Assert.True(LevelGame.IsAeroBomb());
		green.OnTriggerEnter(Debris());
		// During a super-bomb run the hit counts nothing.
		Assert.Equal(0, ZoneClass.GetActivatedCount().greenActivatedCount);
	}

	[Fact]
	public void LinkedZonesFireTogether ()
	{
		Level(20);
		AnimObjectEditorClass shared = Make<AnimObjectEditorClass>("tower");
		shared.anim = shared.gameObject.AddComponent<Animation>();
		shared.anim.clip = "fall";
		shared.fx = shared.gameObject.AddComponent<ParticleEmitter>();
		shared.fx.enabled = false;
		ZoneClass first = Zone(ZONE_TYPE.GOLD, false, shared), second = Zone(ZONE_TYPE.GOLD, false, shared), apart = Zone(ZONE_TYPE.GOLD, false, null);
		Engine.Frame();
		first.OnTriggerEnter(Debris());
		// Hitting one of two zones that share a linked object counts both and sets the other to
		// DEFAULT; the zone with no link stays GOLD.
		Assert.Equal(2, ZoneClass.GetActivatedCount().goldActivatedCount);
		Assert.Equal(ZONE_TYPE.DEFAULT, second.type);
		Assert.Equal(ZONE_TYPE.GOLD, apart.type);
		Assert.True(shared.anim.IsPlaying("fall"));
		Assert.True(shared.fx.enabled);
	}
}
