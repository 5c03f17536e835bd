using UnityEngine;

[ExecuteInEditMode]
public class BallBounce : MonoBehaviour
{
	//ground value is where the object will bounce back to
	public float ground;
	//radius sets the influence of the bounce on the mesh
	public float radius = 1.0f;
	//spring sets the strength of the bounce
	public float spring = 10.0f;
	//vel sets the objectes velocity
	public float vel;
	public float py = 1.0f;
	//mass sets the weight of the bounced object
	public float mass = 1.0f;
	//timescale sets the speed of the bounce
	public float timescale = 1.0f;
	//mod is the MegaStretch value
	private MegaStretch mod;
	private MegaModifyObject modobj;

	/// <summary>
	/// Velocity is updated before position on each fixed step.
	/// </summary>
	void FixedUpdate()
	{
		float t = Time.fixedDeltaTime * timescale;
		// f is multiplied by t again below. With fixedDeltaTime 0.02 and timescale 1, gravity
		// changes vel by about -0.0039 per step.
		float f = -9.81f * t;

		if (py < ground)
		{
			//force = spring * depth / mass
			//depth = target - current
			f += (spring * (ground - py)) / mass;
		}

		//accelleration = force / mass
		//velocity = accelleration * time
		vel += f * t;

		//position = velocity * time
		py += vel * t;
	}

	void Update()
	{
		// Lookups are retried every frame until a MegaStretch is found.
		if (!mod)
		{
			//Assigns mod and modobj to MegaStretch and MegaModifyObject
			mod = GetComponent<MegaStretch>();
			modobj = GetComponent<MegaModifyObject>();
		}

		if (mod)
		{
			//If mod is valid runs things that use mod (make sure your asset has a MegaStretch component, even if you aren't using it)
			Vector3 pos = transform.position;
			float dy = py - ground;

			// dy is the depth below ground and is never positive.
			if (dy > 0.0f)
			{
				dy = 0.0f;
			}

			float y = py;

			// The object is held at ground and any penetration is shown as mesh stretch instead.
			if (y < ground)
			{
				y = ground;
			}

			//Enables or disables the modifier object based on whether mod.amount effects the assets mesh
			if (mod.amount == 0.0f && dy == 0.0f)
			{
				modobj.enabled = false;
			}
			else
			{
				modobj.enabled = true;
			}

			// Negative when below ground, e.g. py 0.5, ground 1 and radius 1 give -0.5.
			mod.amount = dy / radius;
			pos.y = y;
			transform.position = pos;
		}
	}
}
