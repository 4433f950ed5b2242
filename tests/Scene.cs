// Test helpers: a fresh start of the program for each test, and the small scenes the engine would load.
using System.Globalization;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest
{
	protected GameTest ()
	{
		Engine.Reset();
		BombClass.RemoveAllBombs();
		BeamClass.allBeams.Clear();
		TriangleClass.allTriangles.Clear();
		BombPositionClass.allBombPositions.Clear();
		OpenFeintFacade.initialized = false;
		OpenFeintFacade.scores.Clear();
		OpenFeintFacade.achievements.Clear();
		AM_Purchase.canPurchase = false;
		DM3D_Purchase.answerPaid = false;
		CONST.DISABLE_VERTICAL = false;
		Input.deviceOrientation = DeviceOrientation.LandscapeLeft;
		Input.touches = new Touch[0];
		CultureInfo.CurrentCulture = new CultureInfo("en-US");
		Random.seed = 1;
	}

	protected static T Make<T> (string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	protected static PlayerProgressDemolition Progress ()
	{
		return Make<PlayerProgressDemolition>("progress");
	}
}
