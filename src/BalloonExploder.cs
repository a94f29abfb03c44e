/*
 * Turns a click on a balloon into an explosion. OnClick picks one entry from explosions and
 * Explode spawns its particle system as a child at explosionPoint, hides the balloon, stops it
 * moving, scales the effects to the balloon's size and plays the sound. AutoDestroyMe then waits
 * for the effect to finish and either brings the balloon back or destroys it. Start must run first
 * so the Balloon reference is set before any click.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class BalloonExploder : MonoBehaviour
{
	/// <summary>
	/// Any negative or out-of-range value means pick at random; a valid index always uses that
	/// entry.
	/// </summary>
	public int
		explosionIndexForce = -1;
	
	[System.Serializable]
	public class Explosion
	{
		public ParticleSystem	explosion;
		public AudioClip 		explosionSound;
	}
	
	private Balloon balloon;
	
	public Explosion[] explosions;
	
	public Transform explosionPoint;
	
	public bool doNotDie;
	
	// Use this for initialization
	private void Start()
	{
		balloon = GetComponent<Balloon>();
		
		if (!balloon)
		{
			Debug.LogError("Balloon component required");
		}
		
		if (!explosionPoint)
		{
			Debug.LogError("explosionPoint not defined");
		}
	}
	
	private void OnClick()
	{
		Debug.Log("Balloon Clicked! " + balloon.name);
		
		int explosionIndex = explosionIndexForce;
		
		if (explosionIndex < 0 || explosionIndex >= explosions.Length)
		{
			// The integer overload excludes the maximum, so three entries give 0, 1 or 2.
			explosionIndex = Random.Range(0, explosions.Length);
		}
		
		Explode(explosions[explosionIndex]);
	}
	
	private void Explode(Explosion ex)
	{
		ParticleSystem explosion = Instantiate(ex.explosion);
		if (explosion && explosionPoint)
		{
			Debug.Log("Exploding...");
			
			// Parenting comes before the scaling below, so the new particle system is among the
			// children that get scaled.
			explosion.transform.parent			= transform;
			balloon.ShowHide (false);
			balloon.moveAndDie	= false;
			explosion.gameObject.SetActive (true);

			// A balloon of size 25 gives a factor of 0.5, halving particle size, speed, gravity
			// and light range.
			my_applyParticlesScale(balloon.size/50.0f);

			explosion.transform.localPosition	= explosionPoint.localPosition;
			explosion.transform.localRotation	= explosionPoint.localRotation;
			explosion.transform.localScale		*= balloon.size/50.0f;
			
			Utils.PlaySound(ex.explosionSound, 1, 1, GetComponent<AudioSource>());

			StartCoroutine(AutoDestroyMe(explosion));
		}
		else
		{
			Debug.LogError("BalloonExploder Error: explosion == null");
		}
	}
	
	private IEnumerator AutoDestroyMe(ParticleSystem explosion)
	{
		// The wait lasts one particle cycle, then it cleans up.
		yield return new WaitForSeconds(explosion.duration);
		
		Debug.Log ("Exploded.");
		if (doNotDie)
		{
			balloon.ShowHide(true);
			Destroy(explosion.gameObject);
		}
		else
		{
			Destroy (gameObject);
		}
	}

	private void my_applyParticlesScale (float scalingValue)
	{
		// Passing true also includes inactive particle systems; the light search below only finds
		// active lights.
		ParticleSystem[] systems		= gameObject.GetComponentsInChildren<ParticleSystem>(true);
		foreach(ParticleSystem ps in systems)
		{
			my_ScaleParticleValues(ps, scalingValue);
		}


		Light[] lights		= gameObject.GetComponentsInChildren<Light>();
		foreach(Light light in lights)
		{
			light.range *= scalingValue;
			light.transform.localPosition *= scalingValue;
		}
	}	
	
	private void my_ScaleParticleValues(ParticleSystem ps, float scalingValue)
	{
		ps.startSize		*= scalingValue;
		ps.startSpeed		*= scalingValue;
		ps.gravityModifier	*= scalingValue;
	}
}
