using UnityEngine;

/// <summary>
/// An animated object that zones share: the zones that point at it fire together.
/// </summary>
public class AnimObjectEditorClass : MonoBehaviour {
	public Animation anim;
	public ParticleEmitter fx;
}
